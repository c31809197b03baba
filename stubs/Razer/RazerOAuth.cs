// Stand-in for the Razer sign-in (RazerOAuth): nobody ever signs in, so s_onLogInSuccess is never raised.
using System;
using UnityEngine;

public class RazerOAuth : MonoBehaviour
{
    public static event Action s_onLogInSuccess;

    [SerializeField]
    private string m_redirectURI = string.Empty;

    public string GetRedirectURI()
    {
        return m_redirectURI;
    }
}
