/// <summary>
/// The switch that the session and daily-reward reminders are scheduled under. The promotion
/// server that could change it is not part of this project.
/// </summary>
public class BigAd2017
{
	public static bool showInvalid = true;
}
