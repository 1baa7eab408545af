/*
 * Represents the GETNETWORK exchange: it sends no values of its own and reads back four strings,
 * which DecodeAns copies by position into fields exposed through read-only properties.
 */
namespace DalviLia.Command
{
    
    /// <summary>
    /// Get network command.
    /// </summary>
    public class GetNetwork : Command
    {
        private string mac_address;
        private string network_address;
        private string network_mask;
        private string gateway_address;

        #region Debugging strings...
        public string Mac_address => mac_address;

        public string Network_address => network_address;

        public string Network_mask => network_mask;

        public string Gateway_address => gateway_address;
        #endregion Debug strings

        /// <summary>
        /// Constructor. Construct the get network command.
        /// </summary>
        public GetNetwork()
        {
            // Set the command string...
            cmd_name = "GETNETWORK";            
            send_params_array = new string[1];
            // There are four slots, one per reply value; DecodeAns reads indexes 0 to 3, so a
            // smaller array would throw IndexOutOfRangeException there.
            receive_params_array = new string[4];
        }

        /// <summary>
        /// The order is fixed: MAC address, network address, mask, then gateway.
        /// </summary>
        protected override void DecodeAns()
        {                        
            mac_address = receive_params_array[0];
            network_address = receive_params_array[1];
            network_mask = receive_params_array[2];
            gateway_address = receive_params_array[3];
        }
    }
}
