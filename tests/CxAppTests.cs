/*
 * Each test writes a configuration naming this test assembly's TestView and TestCounter, runs it
 * through the four CxApp loading steps and inspects the result through a subclass that exposes the
 * protected components dictionary. Together they cover creation and registration by Name, the
 * visual-only list with each Location, and wiring from a field's event and from a business event
 * into non-public methods. They also cover rejection of assemblies without exactly one implementor
 * and of repeated names.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Cx.Interfaces;
using Microsoft.CSharp;
using Xunit;

namespace Cx
{
    /// <summary>
    /// Runs CxApp as Program.Main does, on a configuration each test writes, with the components
    /// that this test assembly holds.
    /// </summary>
    public class CxAppTests
    {
        /// <summary>
        /// Path of this test assembly; configurations point at it so that TestView and TestCounter
        /// become the loaded component classes.
        /// </summary>
        private static readonly string Here = typeof(TestView).Assembly.Location;

        [Fact]
        public void LoadVisualComponentsCreatesRegistersAndListsEachWithItsLocation()
        {
            InspectableCxApp app = Load("<VisualComponent Name='View' Assembly='" + Here + "' Location='Left' />", "");

            ICxVisualComponent vc = Assert.Single(app.VisualComponents);
            Assert.IsType<TestView>(vc.Instance);
            Assert.Equal("Left", vc.Location);
            Assert.Same(vc, app.Components["View"]);
        }

        [Fact]
        public void LoadBusinessComponentsCreatesAndRegistersEachOutsideVisualComponents()
        {
            InspectableCxApp app = Load("<BusinessComponent Name='Counter' Assembly='" + Here + "' />", "");

            Assert.IsType<TestCounter>(app.Components["Counter"].Instance);
            Assert.Empty(app.VisualComponents);
        }

        [Fact]
        public void WireUpComponentsRunsConsumersOfFieldAndBusinessEvents()
        {
            InspectableCxApp app = Load(
                "<VisualComponent Name='View' Assembly='" + Here + "' Location='Fill' />"
                + "<BusinessComponent Name='Counter' Assembly='" + Here + "' />",
                "<WireUp Producer='View.button.Click' Consumer='Counter.Count' />"
                + "<WireUp Producer='Counter.Counted' Consumer='View.ShowCount' />");
            TestView view = (TestView)app.Components["View"].Instance;

            // Trace: the click runs TestCounter.Count, total goes from 0 to 1, Counted(1) runs
            // ShowCount, and Shown becomes 1.
            view.button.PerformClick();

            Assert.Equal(1, view.Shown);
        }

        [Fact]
        public void LoadingRejectsAssembliesWithoutOneImplementorAndRepeatedNames()
        {
            // The Cx assembly itself is named as a component assembly and is expected to be
            // rejected for having no ICxVisualComponentClass implementor.
            string cx = typeof(CxApp).Assembly.Location;
            CxException none = Assert.Throws<CxException>(
                () => Load("<VisualComponent Name='View' Assembly='" + cx + "' Location='Fill' />", ""));
            Assert.Contains("to have one class implementing ICxVisualComponentClass", none.Message);

            // Builds a throwaway assembly that references Cx and holds two business component
            // classes, so the check finds more than one candidate.
            CompilerParameters parameters = new CompilerParameters(new[] { cx }, Path.GetTempFileName() + ".dll");
            string two = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "public class A : Cx.Interfaces.ICxBusinessComponentClass { }"
                + " public class B : Cx.Interfaces.ICxBusinessComponentClass { }").PathToAssembly;
            CxException many = Assert.Throws<CxException>(
                () => Load("<BusinessComponent Name='Counter' Assembly='" + two + "' />", ""));
            Assert.Contains("one and only one class implementing ICxBusinessComponentClass", many.Message);

            // A visual and a business component that share the Name 'Same' are expected to fail
            // with ArgumentException.
            Assert.Throws<ArgumentException>(() => Load(
                "<VisualComponent Name='Same' Assembly='" + Here + "' Location='Fill' />"
                + "<BusinessComponent Name='Same' Assembly='" + Here + "' />", ""));
        }

        /// <summary>
        /// Wraps the fragments in the Cx, Components and Wireups elements, then calls the loading
        /// steps in Program.Main's order, because wire-ups name components that must already be
        /// created.
        /// </summary>
        private static InspectableCxApp Load(string components, string wireups)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Cx><Components>" + components + "</Components><Wireups>" + wireups + "</Wireups></Cx>");
            InspectableCxApp app = new InspectableCxApp();
            app.LoadXml(path);
            app.LoadVisualComponents();
            app.LoadBusinessComponents();
            app.WireUpComponents();
            return app;
        }

        /// <summary>
        /// Shows the registered components to the tests.
        /// </summary>
        private class InspectableCxApp : CxApp
        {
            public Dictionary<string, CxComponent> Components
            {
                get
                {
                    return components;
                }
            }
        }
    }
}
