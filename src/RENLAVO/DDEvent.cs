using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

namespace RENLAVO
{
    public delegate void DDEventCallback(object data);
}
