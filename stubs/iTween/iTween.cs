// Stand-in for the iTween tween library: a tween is a component on its target, run by the engine loop.
using System;
using System.Collections;
using UnityEngine;

namespace StansAssets.Animation
{
    public class iTween : MonoBehaviour
    {
        private Hashtable _args;
        private bool _isMove;
        private bool _isLocal;
        private float _time;
        private float _elapsed;
        private Vector3 _from;
        private Vector3 _to;

        // "key", value, "key", value, ...
        public static Hashtable Hash(params object[] args)
        {
            Hashtable table = new Hashtable();
            // A trailing key with no value is dropped, unlike iTween's Hash, which logs an error
            // and returns null for an odd count.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                table[args[i]] = args[i + 1];
            }
            return table;
        }

        // Sends "onupdate" with the value between "from" and "to" each frame, then "oncomplete".
        public static void ValueTo(GameObject target, Hashtable args)
        {
            iTween tween = Create(target, args);
            tween._from = new Vector3(Convert.ToSingle(args["from"]), 0, 0);
            tween._to = new Vector3(Convert.ToSingle(args["to"]), 0, 0);
        }

        // Moves the target to "x"/"y"/"z" (each optional), its local position with "isLocal".
        public static void MoveTo(GameObject target, Hashtable args)
        {
            iTween tween = Create(target, args);
            tween._isMove = true;
            tween._isLocal = args.ContainsKey("isLocal") && (bool)args["isLocal"];
            tween._from = tween._isLocal ? target.transform.localPosition : target.transform.position;
            tween._to = new Vector3(
                args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : tween._from.x,
                args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : tween._from.y,
                args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : tween._from.z);
        }

        private static iTween Create(GameObject target, Hashtable args)
        {
            iTween tween = target.AddComponent<iTween>();
            tween._args = args;
            tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1.0f;
            return tween;
        }

        void Update()
        {
            _elapsed += Time.deltaTime;
            // Progress is linear in time, and keys such as easetype and delay are not read,
            // whereas iTween eases with easeOutExpo by default.
            float t = _time <= 0 || _elapsed >= _time ? 1.0f : _elapsed / _time;
            Vector3 now = _from + (_to - _from) * t;

            if (_isMove)
            {
                if (_isLocal) transform.localPosition = now;
                else transform.position = now;
            }
            else if (_args.ContainsKey("onupdate"))
            {
                gameObject.SendMessage((string)_args["onupdate"], now.x);
            }

            if (t >= 1.0f)
            {
                Destroy(this);
                if (_args.ContainsKey("oncomplete"))
                {
                    gameObject.SendMessage((string)_args["oncomplete"]);
                }
            }
        }
    }
}
