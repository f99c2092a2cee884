using System;
using UnityEngine;

//----------
//ReadOnly Attribute Definition
public class ReadOnlyAttribute : PropertyAttribute
{
}
