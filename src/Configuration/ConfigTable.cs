/*
 * Static lookup tables that turn numeric codes into display text, colors and per-vendor branding.
 * Most arrays are meant to be indexed by a code, so their order carries meaning. Index 0 is
 * usually the "none" or idle entry. Several entries are read from Properties.Resources when the
 * type is first used, and the four VendorConfig instances are built the same way. vendorList
 * places them at fixed slots.
 */
using System.Drawing;

namespace DalviLia.Configuration
{
    public static class ConfigTable
    {
        /// <summary>
        /// Maps a zero-based channel index to a letter: 0 gives 'A' and 25 gives 'Z'. An index of
        /// 26 or more is out of range.
        /// </summary>
        public static char[] channelDenom = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
        public static string defaultNetName = "Multichannel Headend Ch. ";
        /// <summary>
        /// Index 0 is "N/A" in both the input and output tables, so a code of 0 means no type. For
        /// example, input code 2 reads "SAT" and output code 3 reads "DVB-C".
        /// </summary>
        public static string[] inputType = { "N/A", "TER", "SAT", "IP" };
        public static string[] outputType = { "N/A", "DVB-T", "DVB-T2", "DVB-C", "DVB-S", "IP" };
        public static string[] camType = { "N/A", Properties.Resources.StringYes };
        /// <summary>
        /// A 0/1 flag indexes this directly: 0 gives the disabled text and 1 the enabled text.
        /// </summary>
        public static string[] EnableString = { Properties.Resources.StringDisabled, Properties.Resources.StringEnabled };
        /// <summary>
        /// Three states, in this order: never synchronized, succeeded, failed.
        /// </summary>
        public static string[] NtpStatus = { Properties.Resources.NtpStatusNever, Properties.Resources.NtpStatusOk, Properties.Resources.NtpStatusFail };

        /// <summary>
        /// Arguments in order are display name, company, window icon, software title, logo,
        /// software image, highlight color, background color and configuration tag. Every vendor
        /// here passes the same image for logo and software image.
        /// </summary>
        public static VendorConfig oemVendor = new VendorConfig("GD SERVICE", "GD Service srl"
                                                        , Properties.Resources.logo_ico
                                                        , "CALVOBEX Smart Tool"
                                                        , Properties.Resources.logo
                                                        , Properties.Resources.logo
                                                        , Color.SteelBlue, Color.LightSteelBlue
                                                        , "GD_Service_device");

        /// <summary>
        /// Uses an ARGB color for the highlight, so its alpha of 255 makes it fully opaque.
        /// </summary>
        public static VendorConfig lorvirixVendor = new VendorConfig("LORVIRIX", "Lorvirix srl"
                                                        , Properties.Resources.Lorvirix
                                                        , "VelviMex"
                                                        , Properties.Resources.lorvirix_logo
                                                        , Properties.Resources.lorvirix_logo
                                                        , Color.FromArgb(255, 0, 105, 145), Color.LightSteelBlue
                                                        , "Lorvirix_device");

        public static VendorConfig novaVendor = new VendorConfig("CYVENOR", "Cyvenor srl"
                                                        , Properties.Resources.Cyvenor_Configurator
                                                        , "NE Updater"
                                                        , Properties.Resources.logo_nova
                                                        , Properties.Resources.logo_nova
                                                        , Color.OrangeRed, Color.Bisque
                                                        , "Cyvenor_device");

        /// <summary>
        /// Static initializers run in text order, so these instances exist before vendorList below
        /// is built. Moving vendorList above them would fill it with nulls.
        /// </summary>
        public static VendorConfig welvozoVendor = new VendorConfig("WELVOZO", "Welvozo Drametec"
                                                        , Properties.Resources.welvozo_ico
                                                        , "SYNCRO ST Updater"
                                                        , Properties.Resources.syncro_logo
                                                        , Properties.Resources.syncro_logo
                                                        , Color.FromArgb(255, 21, 156, 77), Color.FromArgb(255, 141, 207, 169)
                                                        , "Welvozo_device");

        /// <summary>
        /// Position is meaningful. Index 0 is oem, 1 lorvirix, 2 welvozo and 6 nova. The other
        /// slots are null, so any lookup by index must check for null before use.
        /// </summary>
        public static VendorConfig[] vendorList = { oemVendor, lorvirixVendor, welvozoVendor, null, null, null, novaVendor, null };

        /// <summary>
        /// Parallel to deviceDescrPCode: index i of one matches index i of the other. So "5.10" at
        /// index 3 pairs with the generic 5xx description. Adding a code means adding its
        /// description at the same position.
        /// </summary>
        public static string[] supportedPCode = { "1.00", "1.10", "2.00", "5.10", "3.00", "3.10", "3.20", "5.30" };
        public static string[] deviceDescrPCode = { Properties.Resources.pCode100Descr,
                                                    Properties.Resources.pCode110Descr,
                                                    Properties.Resources.pCode200Descr,
                                                    Properties.Resources.pCode5xxDescr,
                                                    Properties.Resources.pCode300Descr,
                                                    Properties.Resources.pCode310Descr,
                                                    Properties.Resources.pCode320Descr,
                                                    Properties.Resources.pCode530Descr };
        /// <summary>
        /// Four transfer phases: idle, in progress, flashing and finished.
        /// </summary>
        public static string[] fwTransferStatus = { Properties.Resources.FwTransferIdle,
                                                    Properties.Resources.FwTransferProg,
                                                    Properties.Resources.FwTransferFlash,
                                                    Properties.Resources.FwTransferEnd   };
        /// <summary>
        /// Shares its idle text at index 0 with fwTransferStatus, then has four flash states:
        /// checking, programming, done and failed.
        /// </summary>
        public static string[] fwWriteStatus = {    Properties.Resources.FwTransferIdle,
                                                    Properties.Resources.FwFlashCheck,
                                                    Properties.Resources.FwFlashProg,
                                                    Properties.Resources.FwFlashOk,
                                                    Properties.Resources.FwFlashFail    };
        /// <summary>
        /// Outcome of the last firmware operation: none, success, timeout or error.
        /// </summary>
        public static string[] fwLastStatus = { Properties.Resources.FwLastNone,
                                                    Properties.Resources.FwLastSuccess,
                                                    Properties.Resources.FwLastTimeout,
                                                    Properties.Resources.FwLastError   };
        public static Color outNetBackColor = Color.Orange;

    }


    /// <summary>
    /// Plain holder for one vendor's branding. All nine values are set together by the constructor
    /// and can be changed later through the setters.
    /// </summary>
    public class VendorConfig
    {
        private string vendorName;

        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }
        private string vendorCompany;

        public string VendorCompany
        {
            get { return vendorCompany; }
            set { vendorCompany = value; }
        }
        private System.Drawing.Icon icoName;

        public System.Drawing.Icon IcoName
        {
            get { return icoName; }
            set { icoName = value; }
        }
        private string swName;

        public string SwName
        {
            get { return swName; }
            set { swName = value; }
        }
        private System.Drawing.Image logoImg;

        public System.Drawing.Image LogoImg
        {
            get { return logoImg; }
            set { logoImg = value; }
        }
        private System.Drawing.Image swImg;

        public System.Drawing.Image SwImg
        {
            get { return swImg; }
            set { swImg = value; }
        }
        private System.Drawing.Color highlightColor;

        public System.Drawing.Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }
        private Color backColor;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        private string configTag;

        public string ConfigTag
        {
            get { return configTag; }
            set { configTag = value; }
        }

        /// <summary>
        /// Copies each argument into its field with no checks, so null images or icons are stored
        /// as given.
        /// </summary>
        public VendorConfig(string myName, 
                            string myCompany, 
                            System.Drawing.Icon myIco, 
                            string mySwName, 
                            System.Drawing.Image myLogo, 
                            System.Drawing.Image mySwImg,
                            System.Drawing.Color myColor,
                            Color myBackColor,
                            string myConfigTag)
        {
            vendorName = myName;
            vendorCompany = myCompany;
            icoName = myIco;
            swName = mySwName;
            logoImg = myLogo;
            swImg = mySwImg;
            highlightColor = myColor;
            backColor = myBackColor;
            configTag = myConfigTag;
        }
    }
}
