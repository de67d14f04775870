/*
 * Holds a shader property name and a markAsNormal flag, serializable so Unity can store it in
 * fields.
 */
using UnityEngine;


[System.Serializable]
public class ShaderProperties{
	public bool markAsNormal;
	public string propertyName;
	
	public ShaderProperties(bool normal, string name){
		markAsNormal = normal;
		propertyName = name;
	}
  
	
	
}
