/*
 * Stand-in for the outside library RWXComLibrary (not the real one): the OEM settings, the OEM id and
 * the agent registration link that TLogin uses. The OEM values come from the program's App.config.
 */
using System;
using System.Configuration;
using RWXComLibrary.APISdk.Model.UCenterOutput;

namespace RWXComLibrary.APISdk.Model.UCenterOutput
{
    public class OutputForGetAgentId
    {
        public string RegLink;
    }
}

namespace RWXComLibrary.APISdk.ServiceAPI
{
    public static class RWXCom
    {
        /// <summary>Returns the OEM setting, or null when it is not set.</summary>
        public static string GetOEM(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    public static class Constant
    {
        public static readonly string OEM2 = RWXCom.GetOEM("OEM2");
    }

    public static class GetAgentIdUtil
    {
        /// <summary>The registration link of the OEM's agent for this product and user.</summary>
        public static OutputForGetAgentId GetAgentId(int productId, string userName, string oem)
        {
            return new OutputForGetAgentId
            {
                RegLink = RWXCom.GetOEM("reglink") + "?product=" + productId + "&user=" + Uri.EscapeDataString(userName) + "&oem=" + Uri.EscapeDataString(oem)
            };
        }
    }
}
