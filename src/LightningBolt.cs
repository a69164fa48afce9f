using UnityEngine;

public class LightningBolt : MonoBehaviour {

	private Vector3 target;
	private LineRenderer lineRend;
	public float zapTimer;
	private int zipCount = 0;

	public float arcLength = 1;
	public float arcVariation = 1;	//the amount of variation
	public float inaccuracy = 0.5f;
	public float timeOfZap = 0.25f;
	public float waitZap = 0.1f;
	public float zapOffset = 0.3f;
	// Use this for initialization
	void Start () {
		lineRend = this.gameObject.GetComponent<LineRenderer>();
		zapTimer = 0.5f;
		lineRend.SetVertexCount(1);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			ZapTarget(ray.GetPoint(0));
		}
			
		
		if(zapTimer > 0)
		{
			if(zipCount>waitZap){
				if(arcLength < 0)	//can`t be negative
				{
					arcLength = 0.1f;
				}
				if(arcVariation < 0)
				{
					arcVariation = 0.1f;	//can`t be negative
				}	
				
				Vector3 lastV = transform.position;
				int index=1;
					lineRend.SetPosition(0, transform.position); //1st arc starting position=this.transform
				
				while(Vector3.Distance(target, lastV)>1)
				//1st arc to target
				{
					lineRend.SetVertexCount(index+1);
					
					//i want to paint to target
					Vector3 randomV = target - lastV;
					randomV.Normalize();

					//random additional deviation
					Vector3 theNormalized = randomV.normalized;
					theNormalized+=((target.normalized-transform.position.normalized) / (Mathf.Sqrt(randomV.x*randomV.x+randomV.y*randomV.y))) 
								* Random.Range(-zapOffset,zapOffset);
					randomV = lastV + theNormalized;
					
					//draw it :B
					lineRend.SetPosition(index, randomV);
					
					//continue
					lastV = randomV; 
					index++;
				}
				lineRend.SetVertexCount(index+1);
				lineRend.SetPosition(index, target);
				zipCount = 0;	//reset little counter here :3
			}
			zipCount++;
			zapTimer -= Time.deltaTime;
		}	
		else
		{
			lineRend.SetVertexCount(1);
			zipCount=0;
		}
	}
	
	//this randomizes a direction
	private Vector3 Randomize(Vector3 newVector, float deviation)
	{
		newVector += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * deviation;
		newVector.Normalize();
		return newVector;
	}
	
	public void ZapTarget(Vector3 newTarget)
	{
		target = newTarget;
		zapTimer = timeOfZap;
	}
}
