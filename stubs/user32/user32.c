/* Windows的user32.dll的替身(stand-in)，不属于本程序：拖动启动窗体(FormCalleBoot.picBox_MouseDown)
   所调用而Mono没有的两个函数，均返回成功。编译为ECarClient.exe旁的libuser32.so。 */
int ReleaseCapture(void) { return 1; }
int SendMessage(void *hwnd, int wMsg, int wParam, int lParam) { return 1; }
