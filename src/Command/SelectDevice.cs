/*
 * Sends "#SELECTDEVICE" with the serial set through Device_serial as its only parameter. Leaving
 * it null sends the bare command name.
 */
namespace DalviLia.Command
{
    public class SelectDevice : Command
    {
        private string device_serial;

        public string Device_serial
        {
            set { device_serial = value; }
        }

        public SelectDevice()
        {
            cmd_name = "#SELECTDEVICE";
            send_params_array = new string[1];
            receive_params_array = new string[1];
        }

        protected override void CollectParams()
        {
            send_params_array[0] = device_serial;
        }
    }
}
