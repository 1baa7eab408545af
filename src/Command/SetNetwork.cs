/*
 * Represents the SETNETWORK exchange, which sends three strings and expects a single reply value.
 * Callers set address, mask and gateway through write-only properties, and CollectParams then
 * copies them into send_params_array in that fixed order. A static Main shows the sequence:
 * connect through TcpCom, fill the fields, call Command.ExecuteCommand, then close the connection.
 */
namespace DalviLia.Command
{
    using DalviLia.Configuration;
    using DalviLia.TcpConnect;
    using System;

    /// <summary>
    /// Set network command.
    /// </summary>
    public class SetNetwork : Command
    {
        private string network_address;
        private string network_mask;
        private string gateway_address;
        
        #region Set functions...
        public string Network_address
        {
            set
            {
                this.network_address = value;
            }
        }

        public string Network_mask
        {
            set
            {
                this.network_mask = value;
            }
        }

        public string Gateway_address
        {
            set
            {
                this.gateway_address = value;
            }
        }       

        #endregion Set functions

        /// <summary>
        /// Constructor. Construct the set network command.
        /// </summary>
        public SetNetwork() 
        {
            // Set the command string...
            cmd_name = "SETNETWORK";            
            // Exactly three slots, matching the three writes in CollectParams.
            send_params_array = new string[3];
            receive_params_array = new string[1];
        }

        protected override void CollectParams()
        {
            // Any property not set before this runs leaves a null in its slot.
            send_params_array[0] = network_address;
            send_params_array[1] = network_mask;
            send_params_array[2] = gateway_address;           
        }

        // Test function...
        static void Main(string[] args)
        {
            // Create the SetNetwork instance... 
            SetNetwork sn = new SetNetwork();
            TcpCom tcp = new TcpCom();
            if (tcp.Connect("192.168.1.77", Config.defTcpPort, false))
            {
                // Main is inside the class, so it writes the private fields directly instead of
                // going through the setters.
                sn.network_address = "192.168.1.77";
                sn.network_mask = "255.255.255.0";
                sn.gateway_address = "192.168.1.1";

                Command.ExecuteCommand(sn);
            }
            else
                Console.WriteLine("connection failed");

            // Runs whether or not Connect succeeded.
            TcpCom.CloseConnection();
            // End the main...
            Console.ReadLine();
        }
    }
}
