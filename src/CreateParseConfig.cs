/*
 * An empty component that declares no fields, messages or methods.
 */
using Parse;
using UnityEngine;

public class CreateParseConfig : MonoBehaviour
{
}
