/*
 * Checks the action and operator language through the shared repository singleton. The tests
 * register categories and definitions, create instances by "Category.Name", wire inputs to other
 * instances and run actions attached to events. Calculator's attributed methods become definitions
 * through Helpers.RegisterMethods, under a category each test names. Parameter names become input
 * names, and the return value becomes an output named Return. Each test uses its own category
 * names because every test in the collection shares the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.Generic;
using Xunit;

namespace Melmedex.Tests.P085
{
    /// <summary>
    /// A class whose marked methods the language wraps as an action and an operator.
    /// </summary>
    public class Calculator
    {
        /// <summary>
        /// Each registered Calculator keeps its own list, so the category a method was registered
        /// under decides which list a created action fills.
        /// </summary>
        public List<object> Received = new List<object>();

        [ActionDefinition("Receive", Description = "Keeps a value.")]
        public int Receive(object value)
        {
            // Returns the count after adding, so the first value gives 1.
            Received.Add(value);
            return Received.Count;
        }

        [OperatorDefinition("Add", typeof(double), Description = "Sum of two values.")]
        public double Add(double a, double b)
        {
            return a + b;
        }

        [OperatorDefinition("Domain", typeof(string), Description = "Name of the application domain that runs it.")]
        public string Domain()
        {
            return AppDomain.CurrentDomain.FriendlyName;
        }
    }

    [Collection("ACT repository")]
    public class LanguageTests
    {
        private readonly Repository _repository = Repository.GetOrCreate();

        [Fact]
        public void RepositoryRegistersAndCreatesElementsByCategoryAndName()
        {
            Assert.Same(_repository, Repository.GetOrCreate());
            Assert.NotNull(_repository.FindAction("Statements.Loop"));
            Assert.NotNull(_repository.FindAction("Statements.Condition"));
            Assert.NotNull(_repository.FindOperator("Generic.GetRecord"));
            // Event definitions are matched by category identifier and name.
            Assert.Contains(_repository.GetAllEventDefinitions(), e => e.Category.Identifier == "Statements" && e.Name == "Iterator");

            var category = new Category { Identifier = "P085Registry", Description = "Test." };
            _repository.RegisterCategory(category);
            var definition = new ActionDefinition(category, typeof(ActionInstance), "Nothing", "Does nothing.");
            _repository.RegisterAction(definition);

            Assert.Same(definition, _repository.FindAction("P085Registry.Nothing"));
            // Lookups need the full Category.Name; the bare name finds nothing.
            Assert.Null(_repository.FindAction("Nothing"));
            Assert.Equal(new[] { definition }, _repository.GetActionDefinitionsByCategory("P085Registry"));
            // An unknown name yields null instead of throwing.
            Assert.Null(_repository.CreateActionInstance("P085Registry.Missing"));

            var first = _repository.CreateActionInstance("P085Registry.Nothing");
            var second = _repository.CreateOperatorInstance("Generic.Func1");
            // Actions and operators get distinct ids, but each kind has its own lookup, so an
            // operator's id is not found among actions.
            Assert.NotEqual(first.Id, second.Id);
            Assert.Same(first, _repository.GetActionById(first.Id));
            Assert.Same(second, _repository.GetOperatorById(second.Id));
            Assert.Throws<KeyNotFoundException>(() => _repository.GetActionById(second.Id));

            _repository.UnRegisterAction("P085Registry.Nothing");
            Assert.Null(_repository.FindAction("P085Registry.Nothing"));
            // After unregistering, the category's action list is empty, not null.
            Assert.Empty(_repository.GetActionDefinitionsByCategory("P085Registry"));
        }

        [Fact]
        public void LoopAndConditionRunTheActionsAttachedToTheirEvents()
        {
            var calculator = new Calculator();
            // Two Calculators under two categories keep even and odd values apart.
            var odd = new Calculator();
            Helpers.RegisterMethods("P085Even", calculator);
            Helpers.RegisterMethods("P085Odd", odd);

            var loop = _repository.CreateActionInstance("Statements.Loop");
            var condition = _repository.CreateActionInstance("Statements.Condition");
            var isEven = _repository.CreateOperatorInstance("Generic.Func1");
            var keepEven = _repository.CreateActionInstance("P085Even.Receive");
            var keepOdd = _repository.CreateActionInstance("P085Odd.Receive");
            // Refers to the loop's IteratorValue output, which is read again on every iteration.
            // The same argument object feeds the test function and both Receive actions.
            var current = new ActionInstanceArgument(loop) { OutputName = "IteratorValue" };

            loop.SetInputValue("Enumerable", new[] { 1, 2, 3, 4 });
            // Func1 applies Function to Arg1; here it answers whether the current value is even.
            isEven.SetInputValue("Function", new Func<object, object>(x => (int)x % 2 == 0));
            isEven.SetInputValue("Arg1", current);
            condition.SetInputValue("Condition", isEven);
            keepEven.SetInputValue("value", current);
            keepOdd.SetInputValue("value", current);
            // Each iteration raises Iterator, which runs the condition; Then runs keepEven and
            // Else runs keepOdd, so 1 to 4 splits into 2, 4 and 1, 3.
            loop.AttachActionToEvent("Iterator", condition);
            condition.AttachActionToEvent("Then", keepEven);
            condition.AttachActionToEvent("Else", keepOdd);

            loop.Execute();

            Assert.Equal(new object[] { 2, 4 }, calculator.Received);
            Assert.Equal(new object[] { 1, 3 }, odd.Received);
            // After the loop, the output still holds the last value, 4.
            Assert.Equal(4, loop.GetOutputValue("IteratorValue"));
            Assert.Equal(new[] { keepEven }, condition.GetActionsForEvent("Then"));
        }

        [Fact]
        public void AnActionWithAMissingInputDoesNotRun()
        {
            var calculator = new Calculator();
            Helpers.RegisterMethods("P085Missing", calculator);
            var condition = _repository.CreateActionInstance("Statements.Condition");
            condition.AttachActionToEvent("Else", _repository.CreateActionInstance("P085Missing.Receive"));

            // Condition is never set, so the inputs are invalid and Execute runs neither branch.
            Assert.False(condition.IsInputsValid());
            condition.Execute();

            Assert.Empty(calculator.Received);
        }

        [Fact]
        public void SetRecordStoresWhatGetRecordReads()
        {
            var dataBase = _repository.CreateDataBase("P085Records");
            Assert.Same(dataBase, _repository.GetDataBase("P085Records"));
            // Creating a data base under an existing name returns the one already there.
            Assert.Same(dataBase, _repository.CreateDataBase("P085Records"));

            var set = _repository.CreateActionInstance("Generic.SetRecord");
            set.SetInputValue("DataBase", dataBase);
            set.SetInputValue("Key", "answer");
            set.SetInputValue("Record", 42);
            set.Execute();

            var get = _repository.CreateOperatorInstance("Generic.GetRecord");
            get.SetInputValue("DataBase", dataBase);
            get.SetInputValue("Key", "answer");
            Assert.Equal(42, get.GetValue());
            get.SetInputValue("Key", "unknown");
            // An unknown key reads as null.
            Assert.Null(get.GetValue());
        }

        [Fact]
        public void OperatorInputsAreEvaluatedWhenTheValueIsRead()
        {
            var func = _repository.CreateOperatorInstance("Generic.Func1");
            func.SetInputValue("Function", new Func<object, object>(x => (int)x * 10));
            // Without Arg1, the value is null instead of an error.
            Assert.Null(func.GetValue());

            var inner = _repository.CreateOperatorInstance("Generic.Func1");
            inner.SetInputValue("Function", new Func<object, object>(x => (int)x + 1));
            inner.SetInputValue("Arg1", 1);
            func.SetInputValue("Arg1", inner);
            // Arg1 is evaluated when the value is read: inner gives 1 + 1 = 2, and times 10 that
            // is 20.
            Assert.Equal(20, func.GetValue());
            Assert.Same(inner, func.GetInputExpression("Arg1"));

            int changes = 0;
            func.Changed += (s, e) => changes++;
            // Changing an input of inner raises func's Changed once, and the next read gives (2 +
            // 1) * 10 = 30.
            inner.SetInputValue("Arg1", 2);
            Assert.Equal(1, changes);
            Assert.Equal(30, func.GetValue());

            // A replaced input no longer notifies.
            func.SetInputValue("Arg1", 4);
            // The counter is reset after the replacement, so only notifications coming from inner
            // are counted.
            changes = 0;
            inner.SetInputValue("Arg1", 3);
            Assert.Equal(0, changes);
        }

        [Fact]
        public void DotNetMethodsBecomeActionsAndOperators()
        {
            var calculator = new Calculator();
            Helpers.RegisterMethods("P085Calc", calculator);

            var add = _repository.FindOperator("P085Calc.Add");
            Assert.IsType<FunctionOperatorDefinition>(add);
            // Input names come from the method's parameters.
            Assert.Equal(new[] { "a", "b" }, add.Inputs.Select(i => i.Name));
            // An instance can also be created from the definition object itself.
            var sum = _repository.CreateOperatorInstance(add);
            sum.SetInputValue("a", 2.0);
            sum.SetInputValue("b", 3.5);
            Assert.Equal(5.5, sum.GetValue());

            var receive = _repository.FindAction("P085Calc.Receive") as MethodActionDefinition;
            Assert.Equal("Return", receive.Outputs.Single().Name);
            var action = _repository.CreateActionInstance(receive);
            action.SetInputValue("value", "hello");
            action.Execute();
            Assert.Equal(new object[] { "hello" }, calculator.Received);
            // Receive returned the count 1, which appears as the Return output.
            Assert.Equal(1, action.GetOutputValue("Return"));

            // Unregistering with the same object removes its action and operator and leaves the
            // category empty.
            Helpers.UnRegisterMethods("P085Calc", calculator);
            Assert.Null(_repository.FindAction("P085Calc.Receive"));
            Assert.Null(_repository.FindOperator("P085Calc.Add"));
            Assert.Empty(_repository.GetOperatorDefinitionsByCategory("P085Calc"));
        }
    }
}
