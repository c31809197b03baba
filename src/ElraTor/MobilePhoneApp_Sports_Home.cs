/*
 * Marker component for the sports app's home screen, with no logic.
 */
namespace ElraTor
{
    using UnityEngine;

    public class MobilePhoneAppSportsHomeScreen : MonoBehaviour
    {
    }
}
