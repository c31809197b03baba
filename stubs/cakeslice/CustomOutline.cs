// Stand-in for the cakeslice Outline Effect's cakeslice.CustomOutline component (holds its colour index; draws nothing).
using UnityEngine;

namespace cakeslice
{
    public class CustomOutline : MonoBehaviour
    {
        public const int OFF = -1;
        public const int REMOVABLE = 0;
        public const int NOT_REMOVABLE = 1;
        public const int BLOCKING = 2;

        public int color;
    }
}
