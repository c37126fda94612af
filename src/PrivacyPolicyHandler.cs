/*
 * Toggles a privacy-policy UI flow: the button reveals a link, the link hides the button and opens
 * the panel, and closing the panel brings the button back. The static isPanelActive is set when
 * the panel opens and is cleared two seconds after it closes, not at the moment it closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PrivacyPolicyHandler : MonoBehaviour
{
		public GameObject _privacyPolicyButton;
		public GameObject _privacyPolicyLink;
		public GameObject _privacyPolicyPanel;
		public GameObject _privacyPolicyCloseButton;

		/// <summary>
		/// Static, so it is shared across instances and readable without a reference to this
		/// handler.
		/// </summary>
		public static bool isPanelActive = false;

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void PrivacyPolicyButtonHandler ()
		{
				EnablePrivacyLink (true);
		}

		public void PrivacyPolicyLinkHandler ()
		{
				EnablePrivacyLink (false);
				EnablePrivacyButton (false);
				isPanelActive = true;
				EnablePrivacyPanel (true);
		}

		public void PrivacyPolicyCloseButtonHandler ()
		{
				EnablePrivacyButton (true);
				// The coroutine runs on this component, so isPanelActive clears after the 2-second
				// wait only while this object stays active.
				StartCoroutine (PanelFlag(2));
				EnablePrivacyPanel (false);
		}

		IEnumerator PanelFlag(float time)
		{
			yield return new WaitForSeconds(time);
			isPanelActive = false;
		}

		void EnablePrivacyLink (bool status)
		{
				_privacyPolicyLink.SetActive (status);
		}

		void EnablePrivacyButton (bool status)
		{
				_privacyPolicyButton.SetActive (status);
		}

		void EnablePrivacyPanel (bool status)
		{
				_privacyPolicyPanel.SetActive (status);
		}
}
