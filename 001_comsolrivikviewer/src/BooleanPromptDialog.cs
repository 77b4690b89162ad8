/*
 * A yes/no prompt panel whose editor only offers fixed options. SetValues walks the supplied
 * values, using the start of any range value, and adds at most one true and one false option. It
 * then selects the first supplied value. For a changeable prompt, any boolean still missing is
 * added afterwards, false before true.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.util;
using javax.swing;

namespace com.solrivik.viewer {
    [SourceFile("SourceFile")]
    [Serializable]
    public class BooleanPromptDialog : PromptPanel {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics() {
        }

        [LineNumberTable(new byte[]{159, 160, 107, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BooleanPromptDialog(JDialog dialog, PromptData promptData) : base(dialog, promptData, false) {
            // Turning off editing stops free text, so the user can only choose among the added
            // options.
            this.GetEditor().SetEditable(false);
        }

        [LineNumberTable(new byte[]{159, 169, 98, 130, 142, 110, 148, 141, 136, 118, 98, 140, 117, 98, 204, 105, 110, 148, 141, 236, 39, 233, 93, 112, 159, 1, 112, 191, 1})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetValues(Vector vector) {
            // These flags stop duplicate options: for the values [true, true, false], true is
            // added once and false once.
            int trueFound = 0;
            int falseFound = 0;
            int index = 0;
            while (index < vector.size()) {
                TypedPromptValue value;
                if (vector.get(index) is RangePromptValue) {
                    value = ((RangePromptValue)vector.get(index)).GetStart();
                } else {
                    value = (TypedPromptValue)vector.get(index);
                }
                // A null value adds no option but still takes a turn of the loop.
                if (value.GetValue() != null) {
                    if (((java.lang.Boolean)value.GetValue()).booleanValue() && trueFound == 0) {
                        trueFound = 1;
                        this.editor.AddOption(value);
                    }
                    if (!((java.lang.Boolean)value.GetValue()).booleanValue() && falseFound == 0) {
                        falseFound = 1;
                        this.editor.AddOption(value);
                    }
                }
                // This runs on every pass and each time selects entry 0, so the selection always
                // ends on the first value. An empty vector skips the loop, so nothing is selected.
                if (vector.size() > 0) {
                    value = vector.get(0) is RangePromptValue ? ((RangePromptValue)vector.get(0)).GetStart() : (TypedPromptValue)vector.get(0);
                    this.editor.SetValue(value);
                }
                ++index;
            }
            // Only changeable prompts get the missing boolean. For an empty vector on a changeable
            // prompt, the options become false, then true.
            if (falseFound == 0 && this.promptData.IsChangeable()) {
                PromptInputPanel falseEditor = this.editor;
                TypedPromptValue.EnsureValueTypeLoaded();
                falseEditor.AddOption(new TypedPromptValue(java.lang.Boolean.FALSE, "", 8));
            }
            if (trueFound == 0 && this.promptData.IsChangeable()) {
                PromptInputPanel trueEditor = this.editor;
                TypedPromptValue.EnsureValueTypeLoaded();
                trueEditor.AddOption(new TypedPromptValue(java.lang.Boolean.TRUE, "", 8));
            }
        }

        [HideFromJava]
        static BooleanPromptDialog() {
            PromptPanel.EnsurePanelTypeLoaded();
        }

        [HideFromJava]
        protected BooleanPromptDialog(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) {
        }
    }
}
