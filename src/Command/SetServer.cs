/*
 * Represents the SETSERVER exchange. Callers set address and port through write-only properties,
 * and CollectParams copies them as strings into the two send slots, address first; the reply is
 * read into a single slot.
 */
namespace DalviLia.Command
{
    
    /// <summary>
    /// Set server command.
    /// </summary>
    public class SetServer : Command
    {
        private string server_address;
        private string server_port;
        
        #region Set functions...
        public string Server_address
        {
            set
            {
                this.server_address = value;
            }
        }

        public string Server_port
        {
            set
            {
                this.server_port = value;
            }
        }        
        #endregion Set functions
        
        /// <summary>
        /// Constructor. Construct the set server command.
        /// </summary>
        public SetServer()
        {
            // Set the command string...
            cmd_name = "SETSERVER";            
            // Two slots, one per value written in CollectParams; an unset property leaves its slot
            // null.
            send_params_array = new string[2];
            receive_params_array = new string[1];
        }

        protected override void CollectParams()
        {
            send_params_array[0] = server_address;
            send_params_array[1] = server_port;
        }      
    }
}
