/*
 * Holds level optimization settings that are hidden from the inspector: two flags, a folder path
 * that defaults to "Assets/", and whether combining targets the scene or a prefab.
 */
using UnityEngine;
using System;


using Object = UnityEngine.Object;

public class SuperLevelOptimizer : MonoBehaviour
{

    [HideInInspector]
    public bool SuperOptimization;

    [HideInInspector]
    public bool GroupingWithoutCombine;

    [HideInInspector]
    public string folderPatch = "Assets/";

    [HideInInspector]
    public CombineState combineState = CombineState.CombineToScene;

    [HideInInspector]
    public enum CombineState
    {
        CombineToScene,
        CombineToPrefab
    }

}
