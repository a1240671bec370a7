/*
 * Shows a single-message dialog: Show writes the text and activates the dialog, and OnClose or the
 * Escape key hides it again, with isShowing tracking which state applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageDialog : MonoBehaviour {

	private bool isShowing;

	void Start() {
		gameObject.SetActive (false);
		isShowing = false;
	}

	public void Show(string message) {
		Text text = transform.Find ("Window/Text").GetComponent<Text> ();
		text.text = message;

		gameObject.SetActive (true);
		isShowing = true;
	}

	public void OnClose() {
		gameObject.SetActive (false);
		isShowing = false;
	}

	public bool IsShowing() {
		return isShowing;
	}

    void Update ()
    {
        if(this.IsShowing() && Input.GetKeyDown(KeyCode.Escape))
        {
            this.OnClose();
        }
    }
}
