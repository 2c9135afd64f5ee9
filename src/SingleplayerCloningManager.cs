/*
 * Concrete cloning manager that adds nothing to the base.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SingleplayerCloningManager : CloningManager { 

}
