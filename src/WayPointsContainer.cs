using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A patroller's route, walked in list order.
/// </summary>
public class WayPointsContainer : MonoBehaviour
{
    public List<Transform> waypoints;
}
