/*
 * Exercises the behaviour-tree composite nodes through Run and Reset, once from Lua in the game's
 * state and otherwise directly from C#. The scripted Leaf nodes hand out one queued result per
 * Execute, so each test fixes exactly what every tick returns. The tests then check which children
 * a node ticks again on later Runs, how often Start fires, and what Reset leaves behind.
 */
using System.Collections.Generic;
using Xunit;
using R = BTAction.ActionResult;

namespace Game.Tests
{
    public class BehaviourTreeTests
    {
        // A leaf that answers the queued results in turn and counts its Start calls.
        class Leaf : BTNode
        {
            /// <summary>
            /// Queue.Dequeue throws on an empty queue, so a node that ticks a leaf more often than
            /// it has results fails the test.
            /// </summary>
            public readonly Queue<R> Results = new Queue<R>();
            public int Starts;
            public Leaf(params R[] results) { foreach (R r in results) Results.Enqueue(r); }
            /// <summary>
            /// Counting Start calls shows whether a parent resumed this leaf or began it afresh.
            /// </summary>
            public override void Start(BTAI ai) { Starts++; }
            public override R Execute(BTAI ai) { return Results.Dequeue(); }
        }

        [Fact]
        public void TreeBuiltByLuaStopsAtTheFirstChildThatDoesNotFailAndResetRestartsIt()
        {
            GameLua.Start();
            var r = GameLua.Run(@"
                local root = BTNodeSelector.New()
                local inner = BTNodeSelector.New()
                local first, second = BTNode.New(), BTNode.New()
                inner:AddChild(first)
                root:AddChild(inner)
                root:AddChild(second)
                local res = root:Run(nil)
                local before = { first.ActionState, second.ActionState }
                root:Reset()
                return res, before[1], before[2], root.ActionState, first.ActionState");
            // The expected values mean a bare BTNode succeeds. So inner succeeds on first, root
            // stops there and never touches second (still NONE), and Reset puts root and first
            // back to NONE.
            Assert.Equal(new object[] { R.SUCCESS, R.SUCCESS, R.NONE, R.NONE, R.NONE }, r);
        }

        [Fact]
        public void PriorityNodesResumeAtTheRunningChildUntilReset()
        {
            var a = new Leaf(R.FAILURE, R.FAILURE);
            var b = new Leaf(R.RUNNING, R.SUCCESS, R.SUCCESS);
            var selector = new BTNodeSelector();
            selector.AddChild(a);
            selector.AddChild(b);
            // Trace: on the first Run, a fails and b answers RUNNING. The second Run resumes at b
            // without ticking a, so a still holds one result. After Reset the selector starts
            // over: a uses its last FAILURE and b is started a second time.
            Assert.Equal(R.RUNNING, selector.Run(null));
            Assert.Equal(R.SUCCESS, selector.Run(null));
            Assert.Single(a.Results);
            selector.Reset();
            Assert.Equal(R.SUCCESS, selector.Run(null));
            Assert.Empty(a.Results);
            Assert.Equal(2, b.Starts);

            var c = new Leaf(R.SUCCESS);
            var d = new Leaf(R.RUNNING, R.FAILURE);
            var sequence = new BTNodeSequence();
            sequence.AddChild(c);
            sequence.AddChild(d);
            // The sequence passes c and waits on d; the second Run resumes at d, so c is started
            // once and d's FAILURE comes out.
            Assert.Equal(R.RUNNING, sequence.Run(null));
            Assert.Equal(R.FAILURE, sequence.Run(null));
            Assert.Equal(1, c.Starts);
        }

        [Fact]
        public void ParallelTicksUnfinishedChildrenAndSucceedsOnlyWhenAllSucceed()
        {
            var a = new Leaf(R.SUCCESS);
            var b = new Leaf(R.RUNNING, R.SUCCESS);
            var parallel = new BTNodeParallel();
            parallel.AddChild(a);
            parallel.AddChild(b);
            // Both children are ticked: a succeeds, b is RUNNING, and the node reports FAILURE. On
            // the second Run only b is ticked, since a, with its queue empty, would throw.
            Assert.Equal(R.FAILURE, parallel.Run(null));
            Assert.Equal(R.SUCCESS, parallel.Run(null));

            var line = new BTNodeLine();
            line.AddChild(new Leaf(R.RUNNING));
            line.AddChild(new Leaf(R.SUCCESS));
            Assert.Equal(R.RUNNING, line.Run(null));
            var reset = new BTNodeReset();
            reset.AddChild(line);
            // BTNodeReset answers NONE, and the line it holds, left RUNNING above, is back at
            // NONE.
            Assert.Equal(R.NONE, reset.Run(null));
            Assert.Equal(R.NONE, line.ActionState);
        }
    }
}
