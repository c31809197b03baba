using UnityEngine;

/// <summary>
/// Serves as tutorial interaction to open browser for anonymous Razer Login
/// </summary>
public class RazerLogInInteraction : MonoInteractable
{
    /// <remarks>
    /// Reference to browser camera for rotation correctness
    /// </remarks>
    [SerializeField]
    private Camera m_camera = null;

    /// <remarks>
    /// Reference to razer oauth script for opening login window on success
    /// </remarks>
    [SerializeField]
    private RazerOAuth m_razerOAuth = null;

    /// <remarks>
    /// Indicates whether the login succeeded before entering a state with browser
    /// </remarks>
    private bool m_logInSucceed = false;

    private void Start()
    {
        // The browser camera starts at zero local rotation.
        m_camera.transform.localEulerAngles = new Vector3(0, 0, 0);

        // The event is static, so the handler is removed again in OnDestroy.
        RazerOAuth.s_onLogInSuccess += OnLogInSuccess;
    }

    private void OnDestroy()
    {
        RazerOAuth.s_onLogInSuccess -= OnLogInSuccess;
    }

    public override System.Collections.Generic.List<WorldInteraction> GetInteractions()
    {
        System.Collections.Generic.List<WorldInteraction> interactions
            = new System.Collections.Generic.List<WorldInteraction>();

        interactions.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.RAZER_LOGIN,
            WorldInteraction.Control.DEFAULT,
            () =>
            {
                // After a successful login, interacting shows the popup again instead of reopening
                // the browser.
                if(m_logInSucceed)
                {
                    ShowSuccessMessageBox();
                }
                else
                {
                    GameController.Get().SetCurrentState(new WebBrowsingState(m_camera));
                }
            }));

        return interactions;
    }

    private void OnLogInSuccess()
    {
        m_logInSucceed = true;

        // Leaves the browser state only if it is the current one, then shows the popup.
        if (GameController.Get().GetCurrentGameState() 
            == PCBS.GameState.WebBrowsingState)
        {
            GameController.Get().GoToPreviousState();
        }

        ShowSuccessMessageBox();
    }

    private void ShowSuccessMessageBox()
    {
        // Without an OAuth reference no popup is shown.
        if (m_razerOAuth != null)
        {
            MessageBox.Show(I2.Loc.ScriptLocalization.Tutorial.RAZER_LOGIN_POPUP_TITLE,
                I2.Loc.ScriptLocalization.Tutorial.RAZER_LOGIN_POPUP,
                () => { RazerLoginRedirect(m_razerOAuth.GetRedirectURI()); },
                true);
        }
    }

    private static void RazerLoginRedirect(string uri)
    {
        Application.OpenURL(uri);
    }
}
