using com.u3d.bases.consts;
using UnityEngine;

namespace com.game.Public.Hud
{
    /// <summary>
    /// One floating text over a role (damage, heal, gold...): it starts at the vo's position,
    /// drifts up and to the side its dir names for totalShowTime, then goes back to the pool.
    /// </summary>
    public class HeadInfoItem : MonoBehaviour
    {
        private const float RiseSpeed = 1.5f;
        private const float SideSpeed = 0.8f;

        private UILabel _label;
        private float _endTime;
        private Vector3 _velocity;

        public HeadInfoItemType Type { get; private set; }

        /// <summary>The number without its colour ("+30"), so gold amounts can be added up.</summary>
        public string baseVal { get; private set; }

        public void SetValue(HeadInfoItemVO vo)
        {
            if (this._label == null)
            {
                this._label = this.gameObject.GetComponent<UILabel>() ?? this.gameObject.AddComponent<UILabel>();
            }
            this.Type = vo.type;
            this.baseVal = vo.baseVal;
            this._label.text = vo.value;
            this._label.fontSize = vo.labelSize;
            this.transform.position = vo.startPosition;
            float side = vo.dir == Directions.Left || vo.dir == Directions.TopLeft || vo.dir == Directions.DownLeft ? -SideSpeed
                : vo.dir == Directions.Right || vo.dir == Directions.TopRight || vo.dir == Directions.DownRight ? SideSpeed : 0f;
            this._velocity = new Vector3(side, RiseSpeed, 0f);
            this._endTime = Time.time + vo.totalShowTime;
            this.gameObject.SetActive(true);
        }

        private void Update()
        {
            if (Time.time >= this._endTime)
            {
                this.Dispose();
                return;
            }
            this.transform.position += this._velocity * Time.deltaTime;
        }

        public void Dispose()
        {
            this.gameObject.SetActive(false);
            HeadInfoItemPool.Instance.Recycle(this);
        }
    }

    /// <summary>Shows the queued floating texts each frame.</summary>
    public class HeadInfoItemDriver : MonoBehaviour
    {
        private void Update()
        {
            HeadInfoItemManager.Instance.Update();
        }
    }

    /// <summary>The floating texts not in use, kept for reuse under one root, whose driver shows the queued ones.</summary>
    public class HeadInfoItemPool
    {
        public static readonly HeadInfoItemPool Instance = new HeadInfoItemPool();

        private readonly System.Collections.Generic.Stack<HeadInfoItem> _free = new System.Collections.Generic.Stack<HeadInfoItem>();
        private GameObject _root;

        public HeadInfoItem GetInfoItem()
        {
            while (this._free.Count > 0)
            {
                HeadInfoItem item = this._free.Pop();
                if (item)
                {
                    return item;
                }
            }
            GameObject go = new GameObject("HeadInfoItem");
            go.transform.SetParent(this.Drive().transform, false);
            return go.AddComponent<HeadInfoItem>();
        }

        /// <summary>The root, made with its driver on first use.</summary>
        public GameObject Drive()
        {
            if (!this._root)
            {
                this._root = new GameObject("HeadInfoItems");
                this._root.AddComponent<HeadInfoItemDriver>();
            }
            return this._root;
        }

        public void Recycle(HeadInfoItem item)
        {
            if (!this._free.Contains(item))
            {
                this._free.Push(item);
            }
        }
    }
}
