// Stand-in for the ad network's manager. A video plays at once and closes on a later frame; on
// closing it tells the game, as the network's callbacks do: after "Die-player" the player's death
// goes on, after "Grant-coins" and "Grant-gems" the reward is granted.
using UnityEngine.Hosting;

public class AdsManagerYomob
{
	static AdsManagerYomob instance;

	public static AdsManagerYomob GetInstance {
		get {
			if (instance == null)
				instance = new AdsManagerYomob ();
			return instance;
		}
	}

	public void InitializeAds ()
	{
		Host.Print ("[ads] init");
	}

	public void ShowVideo (string placement)
	{
		Play (placement);
	}

	public void ShowIncentivized (string placement)
	{
		Play (placement);
	}

	void Play (string placement)
	{
		Host.Print ("[ads] video " + placement);
		Host.Later (delegate {
			Host.Print ("[ads] closed " + placement);
			if (placement == "Die-player")
				NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.onplayerdie));
			else if (placement == "Grant-coins")
				NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.ongrantcoins));
			else if (placement == "Grant-gems")
				NotificationCenter.defaultCenter.postNotification (new Notification (NotificationTypes.ongrantgems));
		});
	}
}
