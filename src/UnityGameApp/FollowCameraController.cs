/*
 * Moves this object in step with the first object tagged as the player. Each late update adds the
 * player's x and z change since the previous frame to its own position and leaves its height
 * alone, so the offset set in the scene is kept.
 */
using Assets.Scripts.Common;
using System.Linq;
using UnityEngine;

namespace UnityGameApp
{
    public class FollowCameraController : MonoBehaviour
    {
        Transform _playerTransform;
        Transform _transform;

        private float z;
        private float x;
        private float distance;
        private bool forward;
        float stepZ;
        float stepX;
        Vector3 position = new Vector3();
        Vector3 position2 = new Vector3();

        private void Start()
        {
            // Start needs at least one object with the player tag in the scene, or this chain has
            // nothing to call GetComponent on.
            _playerTransform = GameObject.FindGameObjectsWithTag(ItemTags.Player).FirstOrDefault().GetComponent<Transform>();
            z = _playerTransform.transform.position.z;
            x = _playerTransform.transform.position.x;
            _transform = this.GetComponent<Transform>();
            distance = z - _transform.position.z;
            forward = true;
        }

        private void LateUpdate()
        {
            if (_playerTransform == null)
            {
                return;
            }

            // Deltas from the position stored last frame. For example, player z going from 10 to
            // 10.3 moves this object 0.3 along z.
            stepZ = _playerTransform.position.z - z;
            stepX = _playerTransform.position.x - x;
            z = _playerTransform.position.z;
            x = _playerTransform.position.x;

            position.Set(_transform.position.x + stepX, _transform.position.y, _transform.position.z + stepZ);
            _transform.position = position;
        }
    }

}
