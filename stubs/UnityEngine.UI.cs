// Stand-in for the Unity engine (not Unity's code): the UI components that the game's panels fill in,
// as fields that hold their values (layout and drawing are not rebuilt), the analytics and scene
// namespaces, and the ads service, which is not rebuilt: showing an ad prints a line and reports it
// watched to the end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>Sets the alpha; the fade itself is not drawn.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class LayoutElement : Component
    {
        public float flexibleWidth = -1;
        public float flexibleHeight = -1;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine($"[analytics] {customEventName} {string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))}");
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts name this namespace; the one scene is built by the host.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine($"[ad] {placementId} shown, watched to the end");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
