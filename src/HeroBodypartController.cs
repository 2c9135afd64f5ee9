/*
 * Empty base type shared by the head, body, legs and weapon part controllers.
 */
using UnityEngine;

public class HeroBodypartController : MonoBehaviour
{

}
