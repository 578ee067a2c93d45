// Stand-in for the Unity engine's application, log, screen and device facts (UnityEngine).
// Scenes are not written: LoadLevel records the level's name and, as Unity does at the next frame,
// destroys the old scene's root objects but for those kept with DontDestroyOnLoad. Device facts
// come from this machine; there is no Android here.
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Set it to NotReachable to play a device without network.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The last URL that OpenURL was asked to open.</summary>
        public static string lastURL;

        public static string loadedLevelName { get; private set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            lastURL = url;
        }

        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel: " + name);
            loadedLevelName = name;
            Engine.UnloadScene();
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        internal static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            var exception = message as Exception;
            Application.RaiseLog(text, exception == null ? string.Empty : exception.StackTrace ?? string.Empty, type);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public struct NetworkPlayer
    {
        /// <summary>This machine's first IPv4 address outside loopback, else 127.0.0.1.</summary>
        public string ipAddress
        {
            get
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork) return address.Address.ToString();
                    }
                }
                return "127.0.0.1";
            }
        }
    }

    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>No Android here: every static field reads as its default.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        /// <summary>No Android here: there is no native reference to release.</summary>
        public void Dispose()
        {
        }
    }
}
