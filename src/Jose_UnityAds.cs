using UnityEngine.Advertisements;

/// <summary>
/// The game's ads: a forced video after some game overs, and a rewarded video that lets the player
/// continue. The callback runs only when the rewarded video was watched to the end.
/// </summary>
public class Jose_UnityAds
{
	String_Callback _callback;

	public Jose_UnityAds(String_Callback _c)
	{
		_callback = _c;
	}

	public void ShowAd()
	{
		Advertisement.Show("video");
	}

	public void ShowRewardedAd()
	{
		ShowOptions _options = new ShowOptions();
		_options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", _options);
	}

	void HandleShowResult(ShowResult _result)
	{
		if (_result == ShowResult.Finished)
		{
			_callback("ok");
		}
	}
}
