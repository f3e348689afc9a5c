/*
 * Spins a transform about its z axis along an arctangent curve once the E key is pressed. The key
 * press fixes the curve constants and the start time, and each later Update samples the curve
 * until the set duration has passed.
 */
using UnityEngine;

public class TurnplateHandle : MonoBehaviour {

    public Transform  m_tran;                   
    public float m_dCurveMid = 5.0f;            
    public float m_dCurveParam = (float)150.0f; 

    public float m_dRotateAngle = 100;         
	public float endAngle=100;


    private float default_rotateAngle = 1800;

    
    public float m_changeSpeedTime = 0.5f;      

    public float m_dwRotateTime = 4.0f;         

    private float m_dTime;                      
    private float m_dCurveScale;                
    private float m_dCurveOffset;                
    public float m_dCurAngle;                   


	bool isPlay;

	float startTime;

	// Use this for initialization
	void Start () {
	
	}




    void Update()
    {

		if (Input.GetKeyDown (KeyCode.E)) {

			// Subtracting this offset makes the angle zero at time zero.
			m_dCurveOffset = UnityEngine.Mathf.Atan( - m_dCurveMid  / m_dCurveParam );
			// With defaults 5, 150, 4 and 100, the offset is about -0.0333 and the end term about
			// -0.0067, so the scale is about 3750 and the angle reaches 100 at 4 seconds.
			m_dCurveScale =  m_dRotateAngle / (UnityEngine.Mathf.Atan( (m_dwRotateTime - m_dCurveMid) / m_dCurveParam ) - m_dCurveOffset);

			m_dCurAngle = 0;
			
			startTime = Time.time;

			isPlay = true;
		}





		if (isPlay) {


			m_dTime= Time.time-startTime;

			if (m_dTime <= m_dwRotateTime)
			{
				m_dCurAngle = m_dCurveScale * (UnityEngine.Mathf.Atan( (m_dTime - m_dCurveMid) / m_dCurveParam )  - m_dCurveOffset);

				m_tran.localEulerAngles = new Vector3(0,0,m_dCurAngle);
			}
			else
			{
				// The stopping frame does not set the angle, so the last sampled value stays.
				isPlay  = false;
			}
		}




    }


	public float speed; 
	float speedmax;
	float speedAdd;
	public float speedCut;
	int stage;

}
