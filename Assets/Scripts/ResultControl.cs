/*
 * Plays the result animation and then reveals the result UI. Show fires the success or fail
 * trigger and hides the UI and the continue panel. Update then polls the animator until the
 * triggered state has played through once, shows the UI, and shows the continue panel only for a
 * failure where continuing is allowed.
 */
using UnityEngine;

public class ResultControl : MonoBehaviour
{
    private struct ViewInfo
    {
        public GameObject ui;
        public GameObject txtSuccess;
        public GameObject txtFailure;
        public Animator animator;
    }
    private ViewInfo viewInfo;

    private bool m_bPlaying;

    [SerializeField]
    private ContinuePanel m_ContinuePanel;
    private bool m_bCleared;
    private bool m_bShowContinue;

	public System.Action onClickContinue { get; set; }

	void Awake () {
		this.viewInfo.ui = transform.Find ("ui").gameObject;
		this.viewInfo.txtSuccess = transform.Find ("header/txtSuccess").gameObject;
		this.viewInfo.txtFailure = transform.Find ("header/txtFailure").gameObject;
		this.viewInfo.animator = this.GetComponent<Animator>();

		this.viewInfo.ui.SetActive(false);
		this.viewInfo.txtSuccess.SetActive(false);
		this.viewInfo.txtFailure.SetActive(false);

        // Forwards the panel's continue click to the owner's handler, which must be assigned
        // before the panel can be clicked.
        this.m_ContinuePanel.onClickContinue = () =>
        {
			this.onClickContinue();
        };
    }

	void Update () {
		if(m_bPlaying) {
			var state = this.viewInfo.animator.GetCurrentAnimatorStateInfo (0);
			// Idle is skipped because the animator can still be in it just after the trigger is
			// set, and a normalizedTime of 1.0 marks one complete play of the new state.
			if(!state.IsName("Idle")) {
				if(1.0f <= state.normalizedTime) {
					m_bPlaying = false;
					this.viewInfo.ui.SetActive (true);
                    if((false == m_bCleared) && m_bShowContinue)
                    {
                        this.m_ContinuePanel.Show();
                    }
				}
			}
		}
	}

	public bool IsPlaying() 
	{
		return m_bPlaying;
	}

	public void Show(bool bCleared, bool bShowContinue)
	{
        m_bCleared = bCleared;
        m_bShowContinue = bShowContinue;
        if(bCleared)
        {
            this.viewInfo.animator.SetTrigger("success");
        }
        else
        {
            this.viewInfo.animator.SetTrigger("fail");
        }

		this.viewInfo.ui.SetActive (false);
        this.m_ContinuePanel.Hide();
        m_bPlaying = true;
	}
}
