// Stand-in for EZ GUI's SpriteText (a text component of that UI plug-in): the game only holds a reference to one.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
}
