/*
 * Declares an animator state behaviour with no overridden callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Open_and_Close_panels : StateMachineBehaviour
{
    
}
