/*
 * Holds one camera entry as plain public fields set by the constructor. ConfigParser builds these
 * from comma-separated project-file lines and writes them back in the same six-field order.
 */
namespace MarkersDashboard
{
    public class Camera
    {

        public string name;

        public string ip;

        public string serial;

        public bool collect;
        
        public string uid;
        public string pwd;

        public Camera(string  i_name, string i_ip, string i_serial, bool i_collect, string i_uid, string i_pwd)
        {

            this.name = i_name;
            this.ip = i_ip;
            this.serial = i_serial;
            this.collect = i_collect;
            this.uid = i_uid;
            this.pwd = i_pwd;

        }
    }
}
