/*
 * Wraps an AuthenticationType so it can be shown in a list, with a writable DisplayName that
 * starts as the enum's name. Equality and hashing depend only on the wrapped type, so two items
 * for the same type are equal even when their display names differ.
 */
using AlraNex.Connect.Common.Authentication;
using System;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    public class AuthenticationTypeItem : IEquatable<AuthenticationTypeItem>
    {
        readonly AuthenticationType _authenticationMode;
        string _displayName;

        public AuthenticationTypeItem(AuthenticationType authenticationMode)
        {
            _authenticationMode = authenticationMode;
            this.DisplayName = _authenticationMode.ToString();
        }

        public AuthenticationType AuthType
        {
            get
            {
                return _authenticationMode;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// A null argument gives false and the same reference gives true; otherwise only AuthType
        /// is compared.
        /// </summary>
        public bool Equals(AuthenticationTypeItem other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(other,this))
            {
                return true;
            }
            return AuthType == other.AuthType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AuthenticationTypeItem);
        }

        /// <summary>
        /// Object.Equals handles null on either side before it calls the virtual Equals, so
        /// comparing two null items gives true.
        /// </summary>
        public static bool operator ==(AuthenticationTypeItem left, AuthenticationTypeItem right)
        {
            return Object.Equals(left, right);
        }


        public static bool operator !=(AuthenticationTypeItem left, AuthenticationTypeItem right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The hash uses only the enum value, matching Equals. unchecked keeps the arithmetic from
        /// throwing in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (17 * 31) + _authenticationMode.GetHashCode();
            }
        }
    }
}
