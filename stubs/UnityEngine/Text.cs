// A plain stand-in for the Unity engine, not the engine: its UI text.
namespace UnityEngine.UI;

/// <summary>
/// Holds no text, unlike Unity's Text.
/// </summary>
public class Text : Component
{
}
