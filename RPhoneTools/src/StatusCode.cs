namespace RPhoneTools
{
    /// <summary>
    /// Status results the plugin reports for phone connection, online account sign-in, registering
    /// or unregistering with the device management portal, and switching to INT. No member has an
    /// explicit value, so each takes its position in declaration order, starting at 0. Inserting,
    /// removing or reordering members shifts every later value, which changes the meaning of any
    /// status stored or passed on as a number. An uninitialized StatusCode is 0, which is
    /// ConnectingToPhone, not an error, so a default value cannot stand for "no status yet".
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// RPhoneTools Plugin is currently connecting to phone
        /// </summary>
        ConnectingToPhone,

        /// <summary>
        /// RPhoneTools Plugin cannot connect to the target Windows Phone
        /// </summary>
        CannotConnectToPhone,

        /// <summary>
        /// Target Windows Phone is still locked in ICS
        /// </summary>
        PhonePinLocked,

        /// <summary>
        /// Target Windows Phone is not registered in ICS
        /// </summary>
        PhoneUnregistered,

        /// <summary>
        /// Target Windows Phone is already registered in ICS
        /// </summary>
        PhoneAlreadyRegistered,

        /// <summary>
        /// ICS has another device registered with the same friendly name
        /// </summary>
        DeviceAlreadyExistsWithFriendlyName,

        /// <summary>
        /// RPhoneTools Plugin is attempting to obtain a LiveID authentication token
        /// </summary>
        GettingAuthToken,

        /// <summary>
        /// RPhoneTools Plugin failed to obtain the LiveID authentication token
        /// </summary>
        GetAuthTokenFail,

        /// <summary>
        /// LiveID authentication failed
        /// </summary>
        LiveIDAuthenticationFail,

        /// <summary>
        /// LiveID account not associated with company
        /// </summary>
        LiveIDAuthenticationFailNotAssocatedWithCompany,

        /// <summary>
        /// LiveID account not registered
        /// </summary>
        LiveIDAuthenticationFailNotRegister,

        /// <summary>
        /// Cannot find the target Windows Phone's deviceID
        /// </summary>
        DeviceIDNotFound,

        /// <summary>
        /// Supplied friendly name is too short
        /// </summary>
        FriendlyNameTooShort,

        /// <summary>
        /// Supplied friendly name contains unsupported characters
        /// </summary>
        FriendlyNameMalformed,

        /// <summary>
        /// Registered phones count has exceeded the maximum
        /// </summary>
        PhoneCountExceeded,

        /// <summary>
        /// Registration of the target Windows Phone fails
        /// </summary>
        RegisterPhoneFail,

        /// <summary>
        /// Unregistration of the target Windows Phone fails
        /// </summary>
        UnregisterPhoneFail,

        /// <summary>
        /// Sucessfully registered the target Windows Phone
        /// </summary>
        RegisterPhoneSucceed,

        /// <summary>
        /// Sucessfully unregistered the target Windows Phone
        /// </summary>
        UnregisterPhoneSucceed,

        /// <summary>
        /// Failed to connect to ICS portal to register/unregister phone
        /// </summary>
        ConnectToPortalFailed,

        /// <summary>
        /// Login to the ICS portal using LiveID authentication token failed
        /// </summary>
        LoginPortalFailed,

        /// <summary>
        /// Target Windows Phone has been switch to INT
        /// </summary>
        SwitchToIntSucceed,

        /// <summary>
        /// Cannot switch target Windows Phone to INT
        /// </summary>
        SwitchToIntFail,

        /// <summary>
        /// Target Windows Phone is locked while switching to INT
        /// </summary>
        SwitchToIntFailPhoneLocked,

        /// <summary>
        /// Target Windows Phone is already in INT mode
        /// </summary>
        SwitchToIntFailAlreadyInInt,

        /// <summary>
        /// Default deviceID exists in INT
        /// </summary>
        SwitchToIntFailDefaultIDExists,

        /// <summary>
        /// Provisioning fails while switching to INT
        /// </summary>
        SwitchToIntFailProvisioningFails,

        /// <summary>
        /// Target Windows Phone cannot obtain internal WLID token
        /// </summary>
        SwitchToIntFailWLIDInitFails,

        /// <summary>
        /// This is the last member, so its value is 28. New members added after it leave every
        /// existing value unchanged.
        /// </summary>
        UnexpectedError,
    }
}
