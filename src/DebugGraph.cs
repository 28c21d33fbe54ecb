using UnityEngine;

public class DebugGraph : MonoBehaviour
{
        /// <summary>
        /// Being a uint, arraySize cannot hold a negative count.
        /// </summary>
        public uint arraySize = 100;
        public Material mat;
        Vector4[] GyroData;
        public Quaternion[] AccelData;

        // Use this for initialization
        void Start()
        {
           
        }
		
        // Update is called once per frame
        void Update()
        {
        }

}
