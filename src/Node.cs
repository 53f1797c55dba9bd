/*
 * Represents one path node that registers itself by number with the shared pathFixed instance
 * under MAIN_PATH. It takes its number from its GameObject name when that name follows the path_
 * pattern, and otherwise names itself after the number. Changing NodeNumber moves the registration
 * from the old number to the new one. The node also shows or hides its listed pickups and draws
 * its right and up axes in the scene view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This represents an individual node in a path.
/// </summary>
public class Node : MonoBehaviour {
	public GameObject currentNodePrefab;
    public GameObject NodePrefab;
    private bool isInitialized = false;
    public int nodeNumber = 0;
    [HideInInspector]
    public float distToEndNode = 0;
	public List<GameObject> pickups = new List<GameObject>();
	static Node currNode;
	Renderer[] renderers;
	[HideInInspector]
	public bool isCheckPoint = true;
	[HideInInspector]
	public int nearIndexOnSpline = -1;
    /// <summary>
    /// Registration happens only when the pathFixed singleton exists, and isInitialized is set only
    /// in that case.
    /// </summary>
    private void AddToPath()
    {
        if (pathFixed._instance != null)
        {
            pathFixed._instance.AddNode(PATH_MODES.MAIN_PATH, nodeNumber, this);
            isInitialized = true;
        }     
    }

    public int NodeNumber
    {
        get 
        {
            return nodeNumber;
        }
        set 
        {
            // Negative values are ignored. The node is removed under its old number before the
            // number changes, because removal is keyed by number, and is then added under the new
            // one.
            if (value >= 0)
            {
                RemoveFromPath();
                nodeNumber = value;
                this.name = "Node_" + nodeNumber.ToString();
                AddToPath();
            }
        }
    }
    private void RemoveFromPath()
    {
        if (pathFixed._instance != null)
        {
            pathFixed._instance.RemoveNode(PATH_MODES.MAIN_PATH, nodeNumber, this);
        }
    }

    public void UpdateNodeNumberOrName()
    {
        // The main_path_ test must come first because such a name also contains path_.
        // Convert.ToInt32 throws a FormatException if any text besides the digits remains:
        // main_path_12 gives 12, but main_path_12a throws.
        if (this.name.Contains("main_path_"))
        {
            string str = this.name;
            str = str.Replace("main_path_", string.Empty);
            nodeNumber = System.Convert.ToInt32(str);
        }
        else if (this.name.Contains("path_"))
        {
            string str = this.name;
            str = str.Replace("path_", string.Empty);
            nodeNumber = System.Convert.ToInt32(str);
        }
        else
        {
            this.name = "Node_" + nodeNumber.ToString();
        }
    }
    void Reset()
    {
        UpdateNodeNumberOrName();
        isInitialized = false;
    }
	void Awake()
	{
        UpdateNodeNumberOrName();
	}
	void Start()
	{
        transform.position = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z);
        UpdateNodeNumberOrName();
		this.enabled = false;
	}
	
	public void SetCurrentNode()
	{
		currNode = this;
	}
	void Update()
	{
	}
	public void HidePickups(bool hide, Transform target)
	{
		for (int i = 0; i < pickups.Count; i++)
		{
			GameObject pickup = pickups[i];
			if (pickup != null)
			{
				PickupIcon pi = pickup.gameObject.GetComponent<PickupIcon>();
				if (pi != null)
				{
					pi.MakeEnable(!hide,target);
				} 
				else
				{
					pickup.active = !hide;
					bool state = !hide;
					renderers = pickup.gameObject.GetComponentsInChildren<Renderer>();
					
					foreach (Renderer renderer in renderers)
						renderer.enabled = state;
				}
			}
		}
	}
	void OnDisable()
	{
	}
    void OnDrawGizmos()
    {
        Debug.DrawLine(this.transform.position, this.transform.position + this.transform.right * 50, Color.blue);
        Debug.DrawLine(this.transform.position, this.transform.position + this.transform.up * 10, Color.red);
    }
}
