/*
 * Sends "#LISTDEVICE" without parameters. It reads an answer whose first field is a device count,
 * followed by that many serial fields.
 */
using System;

namespace DalviLia.Command
{
    public class ListDevice : Command
    {
        private string dev_number;

        public string Dev_number
        {
            get { return dev_number; }
            set { dev_number = value; }
        }
        private string[] device_serial;

        public string[] Device_serial
        {
            get { return device_serial; }
            set { device_serial = value; }
        }

        public ListDevice()
        {
            cmd_name = "#LISTDEVICE";
            send_params_array = new string[1];
            receive_params_array = new string[2];
        }

        protected override void DecodeAns()
        {
            dev_number = receive_params_array[0];
            // The count must parse as a byte. For "2, A, B", fields 1 and 2 are copied into a
            // two-slot array. A count of zero leaves Device_serial as it was.
            if (Convert.ToByte(dev_number) > 0)
            {
                device_serial = new string[Convert.ToInt32(dev_number)];
                for (int i = 0; i < Convert.ToByte(dev_number); i++)
                {
                    device_serial[i] = receive_params_array[i + 1];
                }
            }
        }
    }
}
