/*
 * Holds a token string with its expiry time; Token starts as an empty string, and ValidUntil is
 * DateTime.MinValue until assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AlraNex.Connect.Common.Addin.Settings
{
    [SuppressMessage("Minor Code Smell", "S1144:Unused unused private types or members should be removed", Justification = "This class gets used by reflection, so it's not prudent to remove the private property 'token'")]
    public class AccessToken
    {
        private string token = "";
        public string Token { 
            get => token; 
            set => token = value; 
        }

        public DateTime ValidUntil { get; set; }
    }
}
