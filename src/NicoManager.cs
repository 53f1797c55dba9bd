/*
 * At start, adds a mode-specific component to this object: Nico_DC with ThrowObject as fruitGO in
 * Dino Crisis, Nico with ThrowObject in Dino Flight, and a plain Nico otherwise.
 */
using UnityEngine;

public class NicoManager : MonoBehaviour
{
    public GameObject ThrowObject;

    private void Start()
    {
        if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_CRISIS)
        {
            gameObject.AddComponent<Nico_DC>();
            gameObject.GetComponent<Nico_DC>().fruitGO = ThrowObject;
        }
        else if (ApplicationManager.appMng.currGameMode == GAME_MODE.DINO_FLIGHT)
        {
            gameObject.AddComponent<Nico>();
            gameObject.GetComponent<Nico>().fruitGO = ThrowObject;
        }
        else
        {
            gameObject.AddComponent<Nico>();
        }
    }

    private void Update()
    {
        
    }
}
