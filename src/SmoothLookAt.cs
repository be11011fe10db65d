using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At CS")]

public class SmoothLookAt : MonoBehaviour
{

    public Transform target;
    private Color color;
    public float damping = 6.0f; public bool smooth = true;

    public float minDistance = 10f;
    public string property = string.Empty;
    private float alpha = 1f;
    private Transform _myTransform;
    private Clickmove cm;
    void Awake()
    {
        _myTransform = transform;
    }

    void Start()
    {
        cm = Camera.main.GetComponent<Clickmove>();
    }

    void Update()
    {



    }

    bool bounceBack()
    {
        if ((target.position.z - gameObject.transform.position.z) < 1)
        {

            return true;
        }
        return false;
    }
    void LateUpdate()
    {
        if (target)
        {
            if (!bounceBack())
            {
                if (smooth)
                {
                    if (!cm.Kicked)
                    {
                        return;
                    }

                    //calculate the vector from the current object to the target
                    Vector3 direction = new Vector3(target.transform.position.x - _myTransform.position.x, 0, target.transform.position.z - _myTransform.position.z);
                    //create a rotation based in the direction the vector was pointing at but only rotate it on the y axis
                    Quaternion rotation = Quaternion.LookRotation(direction);
                    //rotate this object from its current rotation to the new one created by the vector but by doing it gradually
                    _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
                }
                else
                {
                    //keep looking as we move

                    _myTransform.rotation =
                        Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target.position.x, transform.position.y, target.position.z) - _myTransform.position).normalized);


                    // our distance
                    float distance = Vector3.Distance(target.position, _myTransform.position);

                    // adjust our alpha
                    if (distance < minDistance)
                    {
                        alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * 2f);
                    }
                    else
                    {
                        alpha = Mathf.Lerp(alpha, 1f, Time.deltaTime * 2f);
                    }
                }
            }
        }

    }


}
