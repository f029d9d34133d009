/*
 * Finds the first IPv4 address for this host's name by resolving it through DNS, and returns null
 * when there is none.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;


public class IPManager {
     public static string GetIpv4()
     {
         return GetIpv4Mobile();
     }
     private static string GetIpv4Mobile()
     {
         foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
         {
             if (ip.AddressFamily == AddressFamily.InterNetwork)
             {
                 return ip.ToString();
             }
         }
         return null;
     }
}
