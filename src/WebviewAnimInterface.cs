/*
 * Contract for webview animations that take input in main, draw, and report completion.
 */
using UnityEngine;

interface WebviewAnimInterface
{
    void main(IResInput input);
    void draw();

    bool isEnd();
}
