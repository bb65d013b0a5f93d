using UnityEngine;

/// <summary>
/// Singleton for scene scripts; it finds or creates its Instance as SingeltonBase does.
/// </summary>
public class SingletonForScripts<T> : SingeltonBase<T> where T : MonoBehaviour
{
}
