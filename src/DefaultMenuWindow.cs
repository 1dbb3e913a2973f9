/*
 * Concrete MenuWindow that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultMenuWindow : MenuWindow
{

}
