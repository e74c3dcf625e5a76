/*
 * Shows or hides its object to match the YouTube visibility flag, and opens the configured YouTube
 * link when OpenUrlYouTube is called.
 */
using UnityEngine;

public class YouTubeLinkButton : MonoBehaviour
{
	private void Awake()
	{
		// The subscription is made in Awake, not OnEnable, so it keeps receiving changes while the
		// object is hidden and can show it again.
		SocialVisibility.OnResetYoutube += OnReset;
	}

	private void OnEnable()
	{
		OnReset(SocialVisibility.Youtube);
	}

	private void OnReset(bool state)
	{
		base.gameObject.SetActive(state);
	}

	public void OpenUrlYouTube()
	{
		Application.OpenURL(LinkConfig.Instance.Struct.youtube);
	}

	private void OnDestroy()
	{
		SocialVisibility.OnResetYoutube -= OnReset;
	}
}
