/*
 * Serializable pair of a string Id and an auth code string.
 */
using System;

[Serializable]
public class ModelGoogleData
{
    public string Id;
    public string AuthCode;
}
