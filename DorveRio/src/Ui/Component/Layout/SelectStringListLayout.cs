/*
 * Layout built on TELRIRIXRightButtonLayout that hands its left text, right text and right-layout
 * flag straight to the base constructor and keeps a string list of its own, which starts empty.
 */
namespace DorveRio.Ui.Component.Layout
{
    using global::DorveRio.BaseObjects.Translation;
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;

    public class SelectStringListLayout : TELRIRIXRightButtonLayout
    {
        private List<string> m_StringListe;

        public SelectStringListLayout(string leftText, string rightText, string pickerTitle = "", bool withRightLayout = true)
            : base(leftText, rightText, withRightLayout)
        {
            this.m_StringListe = new List<string>();

            var tap = new TapGestureRecognizer();
            tap.Tapped += ShowStringListPage;
        }

        private void ShowStringListPage(object sender, EventArgs args)
        {

        }
    }
}
