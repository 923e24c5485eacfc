/*
 * Shows a MoPub banner while this object is enabled and hides it on disable. It also requests an
 * interstitial one second after each enable.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteAdd : MonoBehaviour
{
	private void OnEnable ()
	{
		MoPubAds.showBanner();
		StartCoroutine (delay ());
	}

	private void OnDisable ()
	{
		MoPubAds.hideBanner();
	}

		private void Start ()
		{
		}

		

		// Update is called once per frame
		private void Update ()
		{
		}
		/// <summary>
		/// Deactivating the object within that second stops this coroutine, so no interstitial is
		/// requested.
		/// </summary>
		private IEnumerator delay ()
		{
		yield return new WaitForSeconds(1f);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	}
}
