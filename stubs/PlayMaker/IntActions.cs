// Stands in for two of PlayMaker's own standard actions (HutongGames.PlayMaker.Actions) on integers,
// the ones the item result level page's graph is built from: IntOperator (its Add) and ConvertIntToString.
namespace HutongGames.PlayMaker.Actions
{
	/// <summary>Stores integer1 + integer2 in storeResult, once or every frame.</summary>
	public class IntOperator : FsmStateAction
	{
		public enum Operation { Add }

		public FsmInt integer1;
		public FsmInt integer2;
		public Operation operation;
		public FsmInt storeResult;
		public bool everyFrame;

		public override void Reset()
		{
			integer1 = null;
			integer2 = null;
			operation = Operation.Add;
			storeResult = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			OnUpdate();
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			int a = integer1.Value, b = integer2.Value;
			switch (operation)
			{
				case Operation.Add: storeResult.Value = a + b; break;
			}
		}
	}

	/// <summary>Writes intVariable as text (in format, if one is given) to stringVariable, once or every frame.</summary>
	public class ConvertIntToString : FsmStateAction
	{
		public FsmInt intVariable;
		public FsmString stringVariable;
		public FsmString format;
		public bool everyFrame;

		public override void Reset()
		{
			intVariable = null;
			stringVariable = null;
			format = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			OnUpdate();
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			stringVariable.Value = (format.IsNone || string.IsNullOrEmpty(format.Value)) ? intVariable.Value.ToString() : intVariable.Value.ToString(format.Value);
		}
	}
}
