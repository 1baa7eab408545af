/*
 * Collects delegate types used as callback signatures, carrying a string, bool, byte, string
 * array, channel numbers, or nothing.
 */
namespace DalviLia.Common
{
    public static class Common
    {
        //   Delegates...
        public delegate void NotifyString (string value);
        public delegate void NotifyBool (bool value);
        public delegate void NotifyByte (byte value);
        public delegate void NotifyEmpty ();
        public delegate void NotifyStringArray (string[] array);
        /// <summary>
        /// Both parameters are optional and default to null, so a handler can be invoked with none,
        /// one or both strings.
        /// </summary>
        public delegate void TcpNotify (string addr = null, string port = null);
        public delegate void NotifyInSerList (string s, byte type);
        public delegate void NotifyOutSerList (string[]s, byte action);
        public delegate void NotifyFromChannelWithType (int channel, byte type);
        public delegate void NotifyFromToChannel (int channel);
        public delegate void NotifyOutSerListForLcn (string[] s, string c);
    }
}
