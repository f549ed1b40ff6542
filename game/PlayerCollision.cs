/*
 * Handles the player crashing into obstacles and picking up save points, hiding the touched object
 * in both cases.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public PlayerCollision()
    {

    }
    void OnCollisionEnter(Collision collision)
    {

        if (collision.transform.tag == "Obstacle")
        {
            collision.gameObject.SetActive(false);
            GameManager.instance.LevelFailedByCrash ();
        }

    }
    void OnTriggerEnter(Collider collision)
    {
        if (collision.transform.tag=="SavePoint")
        {
            Debug.Log("SavePoint Saved");
            // Stores this save point and sets the flag, as the string "true", saying the player
            // can be restored to it.
            GameData.SetSavePointData(collision.gameObject);
            GameData.SetCanSavePlayerTo("true");
            collision.gameObject.SetActive(false);
            Instantiate(Resources.Load("PickUp"));
        }
    }


}
