/*
 * Callback contract for positive and negative alert button presses.
 */
using UnityEngine;

//====================================================//
public interface IAlertViewListener
{
    void onAlertButtonClicked(string s);
    void onAlertNegativeButtonClicked(string s);
}
