// Stand-in for Unity's Android bridge, AndroidJavaClass and AndroidJavaObject (not Unity itself), and
// for the Java side behind it: the billing plugin that the payment bridge egameSDK calls through
// UnityPlayer.currentActivity ("egamePay", "egamePay2"). It answers unpaid: nothing is charged and no
// success comes back. Only a test's own call marks it paid (AndroidBilling.Paid); then each pay call
// answers as the plugin does, with UnitySendMessage("egameSDK", "PaySucces", goodsId), delivered on the
// main thread in the next frame. Every call is recorded in AndroidBilling.Calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One call that reached the Java side: the method and its arguments.</summary>
    public sealed class AndroidCall
    {
        public string Method;
        public object[] Args;
        public override string ToString() { return Method + "(" + string.Join(", ", Args) + ")"; }
    }

    /// <summary>The billing side of the device, with the switch a test sets.</summary>
    public static class AndroidBilling
    {
        /// <summary>The object the plugin answers, as the Java code names it in UnitySendMessage.</summary>
        public const string Receiver = "egameSDK";

        /// <summary>False (the default): pay calls charge nothing and answer nothing. Only a test sets it.</summary>
        public static bool Paid;

        /// <summary>Every call made on the Java side, in order.</summary>
        public static readonly List<AndroidCall> Calls = new List<AndroidCall>();

        static int generation;

        /// <summary>Forgets the calls, the answers not yet delivered and the paid mark.</summary>
        public static void Reset()
        {
            Paid = false;
            Calls.Clear();
            generation++;
        }

        internal static void Pay(string goodsId)
        {
            if (!Paid || goodsId == null) return;
            int gen = generation;
            Action deliver = null;
            deliver = () =>
            {
                Host.BeforeUpdate -= deliver;
                if (gen == generation) SendToReceiver("PaySucces", goodsId);
            };
            Host.BeforeUpdate += deliver;
        }

        /// <summary>UnitySendMessage: the object is looked up by name when the message arrives.</summary>
        static void SendToReceiver(string method, string message)
        {
            GameObject target = GameObject.Find(Receiver);
            if (target == null)
                foreach (MonoBehaviour mb in Host.Behaviours())
                    if (mb.GetType().Name == Receiver) { target = mb.gameObject; break; }
            if (target == null) Debug.LogError("UnitySendMessage: object " + Receiver + " not found");
            else target.SendMessage(method, message);
        }
    }

    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            AndroidBilling.Calls.Add(new AndroidCall { Method = methodName, Args = args });
            if (className != "android.app.Activity")
                throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
            if (methodName == "egamePay" && args.Length == 1) AndroidBilling.Pay(args[0] as string);
            else if (methodName == "egamePay2" && args.Length == 2) AndroidBilling.Pay(args[1] as string);
            else throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName + " with " + args.Length + " arguments");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }
    }
}
