// Stand-in for the Java side of the ad bridge: the Unity player's activity, whose ad methods keep
// whether the banner shows and print each call. No ad network is reached.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        internal static AndroidJavaObject currentActivity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
                throw new InvalidOperationException("no static field " + className + "." + fieldName);
            return (T)(object)currentActivity;
        }
    }

    public class AndroidJavaObject
    {
        /// <summary>The publisher ID that InitAd was given, and whether the banner shows.</summary>
        public string publisherId { get; private set; }
        public bool bannerShown { get; private set; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[ads] " + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "InitAd": // loads the banner, which shows until hidden
                    publisherId = (string)args[0];
                    bannerShown = true;
                    break;
                case "ShowAd": bannerShown = true; break;
                case "HideAd": bannerShown = false; break;
                default: throw new MissingMethodException("the activity has no method " + methodName);
            }
        }
    }
}
