/*
 * Holds Money and investment references and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundStuff : MonoBehaviour
{
    public Money money;
    public InvManager[] items;


}
