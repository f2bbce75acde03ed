/*
 * Reads the machine's UUID by querying WMI for Win32_ComputerSystemProduct instances and returning
 * the UUID property of the first instance, or an empty string when the query returns none.
 */
using System.IO;
using System.Management;


namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    ///  ハードウェアを制御するクラス
    /// </summary>
    public static class DeviceHelper
    {
        /// <summary>
        /// マシン固有のコードを取得する
        /// </summary>
        /// <returns></returns>
        public static string GetUUID()
        {
            // Stays empty when the query returns no instances.
            string UUID = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass();
            mc.Path = new System.Management.ManagementPath("Win32_ComputerSystemProduct");
            ManagementObjectCollection ManagementOc = mc.GetInstances();

            foreach (ManagementObject MO in ManagementOc)
            {
                UUID = MO["UUID"].ToString();
                MO.Dispose();
                // Only the first product instance is read. The loop exits right after disposing
                // it.
                break;
            }
            ManagementOc.Dispose();
            mc.Dispose();
            return UUID;
        } 
    }
}
