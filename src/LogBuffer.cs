/*
 * One process-wide StringBuilder. ResetBuffer swaps in a new builder, so references obtained
 * earlier keep the old one.
 */
using System.Text;

internal static class LogBuffer {
    private static System.Text.StringBuilder buffer = new StringBuilder();
    public static StringBuilder GetBuffer() {
        return buffer;
    }
    public static void ResetBuffer() {
        buffer = new StringBuilder();
    }
}
