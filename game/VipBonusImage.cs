/*
 * Shows the vip sprite on this object's Image when either the player or the current session is
 * VIP, and noVip otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipBonusImage : MonoBehaviour

{
    public Sprite vip;
    public Sprite noVip;
    public VipBonusImage()
    {

    }
    void Awake()
    {
        GetComponent<Image>().enabled = true;
        if ((GameData.IsVIP())|| (GameData.IsVIPSession()))
        {
            GetComponent<Image>().sprite =vip;
        }
        else
        {
            GetComponent<Image>().sprite = noVip;
        }
    }

}
