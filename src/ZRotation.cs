/*
 * Spins an object about the chosen axes at speed degrees per second. It can also run a timed spin
 * that ends by snapping back to the rotation captured in Start.
 */
using UnityEngine;
using System.Collections;

public class ZRotation : MonoBehaviour {

    //旋转轴
    public bool x = false;
    public bool y = false;
    public bool z = false;

    //初始状态
    public float speed = 0;
    protected Quaternion startRotation;

    //开始的数据
    public bool isWord = false;

    void Start() {
        //初始化状态
        startRotation = transform.rotation;
    }

    void Update() {
        // Both branches turn each enabled axis the same way in local space. Example: speed 90 over
        // a 0.02 s frame turns 1.8 degrees.
        if (isWord) {
            if (x) {
                transform.Rotate(Vector3.left, Time.deltaTime * speed);
            }
            if (y) {
                transform.Rotate(Vector3.up, Time.deltaTime * speed);
            }
            if (z) {
                transform.Rotate(Vector3.forward, Time.deltaTime * speed);
            }

        } else {
            if (x) {
                transform.Rotate(Vector3.left, Time.deltaTime * speed);
            }
            if (y) {
                transform.Rotate(Vector3.up, Time.deltaTime * speed);
            }
            //顺时针 逆时针
            if (z) {
                transform.Rotate(Vector3.forward, Time.deltaTime * speed);
            }
        }
    }

    /// <summary>
    /// 重置旋转
    /// </summary>
    public void StartState() {
        transform.rotation = startRotation;
    }

    /// <summary>
    /// 开始旋转
    /// </summary>
    public void StartShow(float ShowTime, float Speed) {
        // Stopping earlier coroutines lets a new call replace a running timed spin rather than
        // have its old reset fire mid-spin.
        StopAllCoroutines();
        StartCoroutine(WaitTimeShow(ShowTime, Speed));
    }

    /// <summary>
    /// 等待播放
    /// </summary>
    private IEnumerator WaitTimeShow(float ShowTime, float Speed) {

        speed = Speed;

        yield return new WaitForSeconds(ShowTime);

        speed = 0;
        StartState();
    }
}
