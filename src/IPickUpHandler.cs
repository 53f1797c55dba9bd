/*
 * Declares a handler that receives float amounts of health, boost, lighting, fireball and shield,
 * each call returning a bool.
 */
using UnityEngine;

public interface IPickUpHandler
{
   bool AddHealth(float amount);
   bool AddBoost(float amount);
   bool AddLighting(float amount);
   bool AddFireBall(float amount);
   bool AddShield(float amount);
}
