/*
 * Keeps a serialized list of GameObjects on a scene component.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerializeSceneValueInfo : MonoBehaviour
{
    public List<GameObject> instance = new List<GameObject>();
}
