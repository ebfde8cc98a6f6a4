/*
 * Base MonoBehaviour holding the card id that subclasses share.
 */
using UnityEngine;

public class CardManger : MonoBehaviour
{
    protected int CardID;
}
