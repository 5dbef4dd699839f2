/*
 * Links a collider object back to the Maniqui it belongs to.
 */
using UnityEngine;

public class Maniqui_Collider : MonoBehaviour
{
    public Maniqui mi_maniqui;
}
