/*
 * A lazily created single instance that holds a straight-line distance helper and a SetActive
 * which skips null objects.
 */
using UnityEngine;

/// <summary>
/// Small shared helpers of the game scene.
/// </summary>
public class GameFunc
{
    private static GameFunc _instance = null;

    public static GameFunc getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameFunc();
            }
            return _instance;
        }
    }

    public float GameDistance(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b);
    }

    public void ObjSetActive(GameObject obj, bool active)
    {
        // Unity's overloaded != also treats destroyed objects as null, so a destroyed object is
        // skipped as well.
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }
}
