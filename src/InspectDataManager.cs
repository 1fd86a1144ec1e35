/*
 * Declares an empty SingleInstance subclass that adds no members of its own.
 */
using UnityEngine;


public class InspectDataManager : SingleInstance<InspectDataManager>
{
}
