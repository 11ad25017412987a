using UnityEngine;

/// <summary>
/// Base of the UI behaviours.
/// </summary>
public class BaseUIBehaviour : MonoBehaviour
{
}
