/*
 * Declares an empty component: attaching it adds no fields and handles no messages.
 */
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
}
