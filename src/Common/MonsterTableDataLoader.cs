using UnityEngine;

namespace Common
{
}
