/*
 * All behaviour comes from CanvasUISingletonSafe, with DialogCanvasUI as its type argument.
 */
using UnityEngine;
using Welrinor;

public class DialogCanvasUI : CanvasUISingletonSafe<DialogCanvasUI>
{
}
