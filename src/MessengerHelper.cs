using UnityEngine;

/// <summary>
/// This object survives scene loads, so Messenger cleanup follows its lifetime instead of each
/// scene's.
/// </summary>
public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        // Makes this game object survive scene loads! Even works when it's inside a sub-object.
        // Warning: this only works in play mode, and only when it is a root game object.
        DontDestroyOnLoad(this.gameObject);
    }

    // We need to cleanup the Messenger, because it's never destroyed and otherwise wouldn't be cleaned
    // up on scene changes.
    public void OnDisable()
    {
        Messenger.Cleanup();
    }
}
