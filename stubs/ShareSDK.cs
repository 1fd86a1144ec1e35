// Stand-in for the ShareSDK plugin, cn.sharesdk.unity3d (not the plugin itself): the ShareSDK
// component with its result handlers, ShareContent, the enums, and the plugin's MiniJSON encoder.
// Nothing leaves the device: a share answers Success in the next frame, as the native side calls
// back, with the content it was given. Nothing is ever authorized, so GetAuthInfo gives an empty table.
// Nothing in the game creates the component, so ShareSDK.instance creates it on first use.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState { Success, Fail, Cancel }

    public enum PlatformType { SinaWeibo, QZone, WeChat, WeChatMoments, QQ }

    public enum ShareType { Text, Image, ImageData, WebPage }

    public class ShareContent
    {
        readonly Hashtable fields = new Hashtable();

        public void SetImagePath(string imagePath) { fields["imagePath"] = imagePath; }
        public void SetShareType(int shareType) { fields["shareType"] = shareType; }

        internal Hashtable GetShareParamsHashtable() { return (Hashtable)fields.Clone(); }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;
        public EventHandler getFriendsHandler;
        public EventHandler followFriendHandler;

        /// <summary>The platform a share goes to when the caller's list names none (the user's pick).</summary>
        const PlatformType DefaultPlatform = PlatformType.WeChatMoments;

        static ShareSDK current;
        int lastReqID;

        public static ShareSDK instance
        {
            get
            {
                if (!current)
                {
                    GameObject go = new GameObject("ShareSDK");
                    DontDestroyOnLoad(go);
                    current = go.AddComponent<ShareSDK>();
                }
                return current;
            }
        }

        /// <summary>Shows the platform menu; the share then answers shareHandler in the next frame.</summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            int reqID = ++lastReqID;
            // Unlike the plugin, no menu appears: the share goes at once to the first platform
            // listed, and x and y, which place the plugin's menu on screen, are ignored.
            PlatformType type = platforms != null && platforms.Length > 0 ? platforms[0] : DefaultPlatform;
            Hashtable data = content != null ? content.GetShareParamsHashtable() : new Hashtable();
            Action deliver = null;
            deliver = () =>
            {
                Host.BeforeUpdate -= deliver;
                if (this && shareHandler != null) shareHandler(reqID, ResponseState.Success, type, data);
            };
            Host.BeforeUpdate += deliver;
            return reqID;
        }

        public Hashtable GetAuthInfo(PlatformType type) { return new Hashtable(); }
    }

    /// <summary>The plugin's JSON encoder: dictionaries, lists, strings, numbers, bool and null.</summary>
    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, json);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object value)
        {
            switch (value)
            {
                case null: sb.Append("null"); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case string s: WriteString(sb, s); break;
                case char c: WriteString(sb, c.ToString()); break;
                case Enum e: WriteString(sb, e.ToString()); break;
                case IDictionary dict:
                    sb.Append('{');
                    bool first = true;
                    foreach (DictionaryEntry entry in dict)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteString(sb, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                        sb.Append(':');
                        Write(sb, entry.Value);
                    }
                    sb.Append('}');
                    break;
                case IList list:
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        Write(sb, list[i]);
                    }
                    sb.Append(']');
                    break;
                case float f: WriteNumber(sb, f, f.ToString("R", CultureInfo.InvariantCulture)); break;
                case double d: WriteNumber(sb, d, d.ToString("R", CultureInfo.InvariantCulture)); break;
                case IConvertible n when n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.Decimal:
                    sb.Append(n.ToString(CultureInfo.InvariantCulture));
                    break;
                default: WriteString(sb, value.ToString()); break;
            }
        }

        static void WriteNumber(StringBuilder sb, double d, string text)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) sb.Append("null");
            else sb.Append(text);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
