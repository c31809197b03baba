/*
 * Declares an empty Unity component with no fields or behaviour of its own.
 */
using Crosstales.ExtensionMethods;
using ElraTor;
using UnityEngine;

namespace ElraTor
{
public class EsportsErrorApp : MonoBehaviour 
{

}

}//End namespace
