/*
 * Base story step that subclasses override: ParseNode reads its settings from an XML node and Run
 * starts it, while Finish and skip only set the protected finished and isSkiped flags for
 * subclasses and callers to read. By default a step can always be interrupted and offers no manual
 * switch.
 */
using System.Reflection;



namespace Com.Game.Module.Story
{
    public class BaseAction : IParseNode
    {
        /// <summary>
        /// Set only by Finish here; TalkHeadAction returns it as CanInterrupt, so that step blocks
        /// interruption until it finishes.
        /// </summary>
        protected bool finished = false;
        protected bool isSkiped = false;
        protected bool block = false;

        protected virtual void Finish()
        {
            finished = true;
        }
        public virtual bool CanInterrupt
        {
            get
            {
                return true;
            }
        }
        public virtual bool IsSkiped
        {
            get
            {
                return isSkiped;
            }
        }
        public virtual bool MannualSwitch
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanMannualSwitch
        {
            get
            {
                return false;
            }
        }
        public virtual void Run()
        {
        }
        public virtual void Stop()
        {
        }
        public virtual void skip()
        {
            isSkiped = true;
        }
        public virtual void AfterPlayed()
        {
        }
        public virtual void ParseNode(XMLNode node)
        {
        }
        public virtual void Clear()
        {
        }
        public virtual void Update()
        {
        }
    }
}
