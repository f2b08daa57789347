/*
 * Groups a user's numeric id, full name and login type in one record.
 */
using Facebook.Unity;
using UnityEngine;

public class BasicLoginData
{
    public int UserId;
    public string FullName;
    public LOGIN_TYPE LoginType;
}
