/*
 * Runs one of two actions depending on a condition's value. Once constructed, every ValueChanged
 * of the condition runs the action matching its new value. Nothing runs at construction;
 * PerformCurrentAction can be called to run the current branch at any time.
 */
using System;
using log4net;

namespace Tormera.Common.Conditions
{
    public class ConditionBasedAction
    {
        private readonly ICondition _condition;
        private readonly Action _trueOperation;
        private readonly Action _falseOperation;
        private readonly ILog _logger = LogManager.GetLogger(typeof(ConditionBasedAction));

        public ConditionBasedAction(ICondition condition, Action trueOperation, Action falseOperation)
        {
            _trueOperation = trueOperation;
            _falseOperation = falseOperation;
            _condition = condition;
            // The handler is never detached, so the actions keep running for as long as the
            // condition raises events.
            _condition.ValueChanged += (s, a) => PerformCurrentAction();
        }

        public void PerformCurrentAction()
        {
            CallIfNotNull(_condition.Value ? _trueOperation : _falseOperation);
        }

        private void CallIfNotNull(Action action)
        {
            if(action != null)
            {
                try
                {
                    action.Invoke();
                }
                catch(Exception e)
                {
                    // A null action is skipped. An exception from an action is logged at debug
                    // level and rethrown to whoever raised the change or called
                    // PerformCurrentAction.
                    _logger.Debug(ConditionResources.ExceptionThrownRethrowing, e);
                    throw;
                }
            }
        }
    }
}
