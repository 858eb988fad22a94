/*
 * Holds the scene name that the loading screen loads asynchronously.
 */
using UnityEngine;

public class g_LoadName : MonoBehaviour {


    public static string _LoadName = null;

}
