using UnityEngine;

public class csAttachToTransform : MonoBehaviour
{
  public Transform _target;

  // Update is called once per frame, only while this component is enabled
  void Update()
  {
    if (this._target)
    {
      this.transform.position = this._target.position;
    }
  }
}
