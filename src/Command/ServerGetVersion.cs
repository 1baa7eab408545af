/*
 * Runs the same exchange as the device version query but sends "#GETVERSION". DecodeAns copies
 * answer fields 0 to 3 into company name, serial, version and server name.
 */
using DalviLia.TcpConnect;

namespace DalviLia.Command
{
    public class ServerGetVersion : Command
    {
        private string company_name;

        public string Company_name
        {
            get { return company_name; }
        }
        private string server_serial;

        public string Server_serial
        {
            get { return server_serial; }
        }
        private string server_version;

        public string Server_version
        {
            get { return server_version; }
        }
        private string server_name;

        public string Server_name
        {
            get { return server_name; }
        }

        public ServerGetVersion()
        {
            cmd_name = "#GETVERSION";
            send_params_array = new string[1];
            receive_params_array = new string[4];
        }

        /// <summary>
        /// Fields are matched by position only. An answer with fewer than four fields throws here.
        /// </summary>
        protected override void DecodeAns()
        {
            company_name = receive_params_array[0];
            server_serial = receive_params_array[1];
            server_version = receive_params_array[2];
            server_name = receive_params_array[3];
        }
    }
}
