/*
 * Queries a device with "*GETVERSION" and no parameters. DecodeAns then copies the first four
 * comma-separated answer fields, in order, into company name, serial, version and id, which
 * callers read through the getters.
 */
namespace DalviLia.Command
{
    public class DeviceGetVersion : Command
    {
        private string company_name;

        public string Company_name
        {
            get { return company_name; }
        }
        private string device_serial;

        public string Device_serial
        {
            get { return device_serial; }
        }
        private string device_version;

        public string Device_version
        {
            get { return device_version; }
        }
        private string device_id;

        public string Device_id
        {
            get { return device_id; }
        }

        public DeviceGetVersion()
        {
            cmd_name = "*GETVERSION";
            send_params_array = new string[1];
            receive_params_array = new string[4];
        }

        /// <summary>
        /// Expects at least four answer fields. A shorter answer makes this indexing throw after
        /// ReceiveAns has already returned true.
        /// </summary>
        protected override void DecodeAns()
        {
            company_name = receive_params_array[0];
            device_serial = receive_params_array[1];
            device_version = receive_params_array[2];
            device_id = receive_params_array[3];
        }
    }
}
