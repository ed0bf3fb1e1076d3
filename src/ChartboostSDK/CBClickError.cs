/*
 * Defines four click error codes, numbered zero through three.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBClickError : int
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

}//END ChartboostSDK namespace
