/// <summary>
/// Empty component that carries no data or behaviour of its own.
/// </summary>
public class CableRoutePoint : UnityEngine.MonoBehaviour
{}
