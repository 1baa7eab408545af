/*
 * Represents the GETVERSION exchange: the reply array is sized from Config.getVerAnsLength,
 * DecodeAns spreads its entries over scalar fields and three fixed-size arrays, and
 * GetVersionString joins them back into one line. A static Main connects through TcpCom and runs
 * the command with Command.ExecuteCommand only when Connect returns true. It then calls
 * TcpCom.CloseConnection and waits for a console line.
 */
using DalviLia.Debugging;
using System;

namespace DalviLia.Command
{
    using Common;
    using Configuration;
    using TcpConnect;
    
    /// <summary>
    /// Get version command.
    /// </summary>
    public class GetVersion : Command
    {
        private string identifier;
        private string hw_version;
        private string sw_version;
        private string pCode;
        private string serial;
        /// <summary>
        /// These hold eight input, two camera and two output slots; DecodeAns fills them from reply
        /// indexes 5 to 12, 13 to 14 and 15 to 16.
        /// </summary>
        private string[] input_type = new string[8];
        private string[] cam = new string[2];
        private string[] output_type = new string[2];
        private string vendor;

        #region Debugging strings...
        public string Identifier => identifier;

        public string Hw_version => hw_version;

        public string Sw_version => sw_version;

        public string PCode => pCode;

        public string Serial => serial;

        public string[] Input_type => input_type;

        public string[] Cam => cam;

        public string[] Output_type => output_type;

        public string Vendor => vendor;
        #endregion

        /// <summary>
        /// Reports how many reply values the command expects, which is Config.getVerAnsLength.
        /// </summary>
        public int RecAnsLength => receive_params_array.Length;
        /// <summary>
        /// Constructor. Construct the get version command.
        /// </summary>
        public GetVersion()
        {
            // Set the command string...
            cmd_name = "GETVERSION";           
            send_params_array = new string[1];
            // DecodeAns reads indexes 0 to 17, so this length must be at least 18 for every field
            // to be set.
            receive_params_array = new string[Config.getVerAnsLength];
        }

        protected override void DecodeAns()
        {
            // If the reply array is shorter than 18, the read at the first missing index throws.
            // Fields already assigned keep their new values, the rest keep earlier ones, and the
            // catch below only logs an error through Debugger.
            try 
            {
                identifier = receive_params_array[0];
                hw_version = receive_params_array[1];
                sw_version = receive_params_array[2];
                pCode = receive_params_array[3];
                serial = receive_params_array[4];
                input_type[0] = receive_params_array[5];
                input_type[1] = receive_params_array[6];
                input_type[2] = receive_params_array[7];
                input_type[3] = receive_params_array[8];
                input_type[4] = receive_params_array[9];
                input_type[5] = receive_params_array[10];
                input_type[6] = receive_params_array[11];
                input_type[7] = receive_params_array[12];
                cam[0] = receive_params_array[13];
                cam[1] = receive_params_array[14];
                output_type[0] = receive_params_array[15];
                output_type[1] = receive_params_array[16];
                vendor = receive_params_array[17];                
            }
            catch(IndexOutOfRangeException) 
            { 
                Debugger.ManageEvent("GetVersion command received a string too long", (int)Debugger.severity.error); 
            }
        }

        public string GetVersionString()
        {
            // Array members are joined with "-" and groups with ", "; unset fields contribute
            // empty text. For example: "id, hw, sw, p, s, a-b-c-d-e-f-g-h, x-y, o1-o2, v".
            return identifier + ", "
                                + hw_version + ", "
                                + sw_version + ", "
                                + pCode + ", "
                                + serial + ", "
                                + string.Join("-", input_type) + ", "
                                + string.Join("-", cam) + ", "
                                + string.Join("-", output_type) + ", "
                                + vendor;
        }

        static void Main(string[] args)
        {
            // Create the GetVersion command instance...
            GetVersion gv = new GetVersion();
            TcpCom tcp = new TcpCom();
            if(tcp.Connect("192.168.1.77", Config.defTcpPort, false))
                Command.ExecuteCommand(gv);      
            else
                Console.WriteLine("connection failed");
            
            // Called whether or not Connect succeeded.
            TcpCom.CloseConnection();
            // Stop the main...
            Console.ReadLine();
        }
    }
}
