/*
 * Serializable pair of an int Id and an access token string.
 */
using System;

[Serializable]
public class ModelFacebookData
{
    public int Id;
    public string AccessToken;
}
