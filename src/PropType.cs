/*
 * Lists the pickup kinds, and each member's comment gives its integer value.
 */
using UnityEngine;


public enum PropType{
	Gold,		//0
	Car,		//1
    Down,       //2
	Jump,       //3
    Fly,                    //4
    Magnet,     //5
    Accelerate,             //6
    Invincible  //7
}
