/*
 * Holds process-wide settings as static members. Ports, timeouts and version markers are
 * compile-time constants. The vendor code, server address list, software version string and ping
 * timeout can be changed at runtime.
 */
namespace DalviLia.Configuration
{
    public class Config
    {
        
        public static byte VendorCode { get => vendorCode; set => vendorCode = value; }
        public static string[] ServerAddress { get => serverAddress; set => serverAddress = value; }
        public const int BravaNoCode = 0x00;
        public static string swVer = "0.0";
        private static byte vendorCode = 0x00;
        public const string defPw = "<DEFAULT_PASSWORD>";
        public const string keyCode = "CALVOBEX";
        public const int defTcpPort = 10000;
        public const int serverPort = 1978;
        public const int refreshTime = 500;
        public const int tcpConnTimeout = 3000;
        public const int discoveryTimeout = 2000;
        public const int getVerAnsLength = 18;
        public const string verInit = "www.service-one.example";
        public const string remoteVerInit = "GD Service";
        /// <summary>
        /// Some entries are empty strings, so code that reads this array by index must handle blank
        /// slots.
        /// </summary>
        private static string[] serverAddress = { "cloud.service-one.example", "cloud.service-one.example", "stmanager.service-two.example", "", "", "", "203.0.113.70", "" };
        /// <summary>
        /// When IsBridge is set, Command.ExecuteCommand puts this tag and a space before cmd_name.
        /// </summary>
        public const string bridgeCmdTag = "BRIDGE";
        public static int pingTimeout = 1500;


    }
}
