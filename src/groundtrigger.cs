/*
 * Sets a shared static flag: 1 on any trigger enter, 0 on any exit.
 */
using UnityEngine;


public class groundtrigger : MonoBehaviour 
{
public static int triggered=0;	

void OnTriggerEnter (Collider other)
{
	triggered=1;

}
void OnTriggerExit (Collider other)
{
	triggered=0;
}

}
