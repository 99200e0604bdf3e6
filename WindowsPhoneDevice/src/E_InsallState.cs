/*
 * Declares one enum whose members take the values 0 to 9 in listed order.
 */
namespace WindowsPhoneDevice
{
   public enum E_InsallState
    {
       /// <summary>
       /// Being 0, this is the value of any unassigned or default E_InsallState.
       /// </summary>
       is_UnKnown,
       is_XapFileError,
       is_ModifyXap,
       is_PhoneNotConnected,
       is_PhoneLocked,
       is_ReachMaxNumber,
       is_Exist,
       is_Sucess,
       is_PhoneOut,
       is_NotAdminstrator,
    }
}
