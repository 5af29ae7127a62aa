/*
 * Builds a machine-bound serial string from a caller-supplied string, a physical disk serial
 * number and a network adapter MAC address, both read through WMI. GetSerialNumber joins the
 * three, MD5-hashes them to lowercase hex, and then passes the result through Encrypt, MixInfo and
 * Encrypt again. The class keeps no state, but Encrypt is an instance method, so callers need a
 * CheckInfo object.
 */
using System;
using System.Management;
using System.Text;
using System.Net.NetworkInformation;

namespace SoftWareInfo
{
    public class CheckInfo
    {
        /// <summary>
        /// Returns the MAC of the first IP-enabled adapter in WMI enumeration order, or an empty
        /// string if no adapter is enabled.
        /// </summary>
        private static String GetMacInfo()
        {
            ManagementClass MyClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection MyCollection = MyClass.GetInstances();
            String SerialNumber = "";

            foreach (ManagementObject MyObject in MyCollection)
            {
                if ((bool)MyObject["IPEnabled"])
                {//如果网口已经启用，则获取网口的名字和mac地址
                    SerialNumber =   MyObject["MacAddress"].ToString().Trim();
                    break;
                }
            }
            return SerialNumber;
        }

        /// <summary>
        /// Returns the trimmed ProcessorId of the first Win32_Processor instance, or an empty
        /// string when there are none.
        /// </summary>
        private static String GetCPUInfo() {
            String SerialNumber = "";

            ManagementClass MyClass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection MyCollection = MyClass.GetInstances();

            foreach(ManagementObject MyObject in MyCollection)
            {
                SerialNumber = MyObject.Properties["ProcessorId"].Value.ToString().Trim();//处理器id
                break;
            }
            return SerialNumber;
        }

        /// <summary>
        /// Returns the trimmed SerialNumber of the first Win32_PhysicalMedia instance, or an empty
        /// string when there are none.
        /// </summary>
        private static String GetHardDiskInfo()
        {
            String SerialNumber = "";

            ManagementClass MyClass;
            MyClass  = new ManagementClass("Win32_PhysicalMedia");
            ManagementObjectCollection MyCollection = MyClass.GetInstances();

            foreach (ManagementObject MyObject in MyCollection)
            {
                SerialNumber = MyObject.Properties["SerialNumber"].Value.ToString().Trim();
                break;
            }
            return SerialNumber;
        }

        /// <summary>
        /// Here it is applied to Encrypt output, so the three group dashes become 'a' and the
        /// result is 43 characters, for example "AAAAAAAAAA-B..." becomes "AAAAAAAAAAaB...".
        /// </summary>
        private static String MixInfo(String SerialNumber)
        {
            return SerialNumber.Replace('-', 'a');
        }

        private String Encrypt(String SerialNumber)
        {
            System.Security.Cryptography.HashAlgorithm myHash = System.Security.Cryptography.HashAlgorithm.Create("SHA1");
            // Encoding.Default follows the system code page, so non-ASCII input can hash
            // differently on different machines.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(SerialNumber);
            byte[] Serial_Byte = myHash.ComputeHash(bytes);

            String SerialNumber1 = BitConverter.ToString(Serial_Byte);
            // BitConverter.ToString writes "AB-CD-...", so the split yields 20 two-character
            // pairs.
            string[] pairs = SerialNumber1.Split('-');
            string  result="";
            // SHA1 gives 20 bytes, so groupLength is 5 and each of the four groups joins 5 uppercase
            // hex pairs into 10 characters.
            int    groupLength = Serial_Byte.Length/4;
            for (int k=0; k<4; k++)
            {
                string group = "";
                for (int ii=0; ii<groupLength; ii++)
                {
                    group+=pairs[groupLength * k +ii];
                }
                result+=(group+"-");
            }
            // Drops the trailing dash, which leaves four 10-character groups joined by dashes, 43
            // characters in all.
            result=result.Substring(0,result.Length-1);
            return result;
        }

        private static string getMd5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // With "x2", each of the 16 MD5 bytes becomes two lowercase hex digits, giving 32
                // characters.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        public String GetSerialNumber(String strtemp) {
            string first = getMd5Hash(strtemp + GetHardDiskInfo() + GetMacInfo());
            // The inner Encrypt turns the 32 hex characters into 43 dashed characters. MixInfo
            // then removes the dashes, and the outer Encrypt hashes that text into the final
            // XXXXXXXXXX-XXXXXXXXXX-XXXXXXXXXX-XXXXXXXXXX form.
            return Encrypt(MixInfo(Encrypt(first)));
        }
    }
}
