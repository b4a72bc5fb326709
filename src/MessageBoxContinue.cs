/*
 * Empty component; other screens only switch its game object on and off.
 */
using UnityEngine;

public class MessageBoxContinue : MonoBehaviour
{

}
