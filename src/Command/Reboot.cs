namespace DalviLia.Command
{

    /// <summary>
    /// Reboot command.
    /// </summary>
    public class Reboot : Command
    {              
        /// <summary>
        /// Constructor. Construct the reboot device command.
        /// </summary>
        public Reboot()
        {
            // Set the command string...
            cmd_name = "REBOOT";            
            // This class overrides neither CollectParams nor DecodeAns, so the send slot stays
            // unfilled and the answer is not decoded.
            send_params_array = new string[1];
            receive_params_array = new string[1];
        }
    }
}
