/*
 * Callback contract reporting when a web page starts and finishes loading.
 */
using UnityEngine;

//====================================================//
public interface IWebViewListener
{
    void onPageStarted(string s);
    void onPageFinished(string s);
}
