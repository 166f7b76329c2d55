#!/usr/bin/env bash
# 启动命令：构建，把客户端的输出和ECarClientMain.dll替身发布到一个目录，以升级服务器替身提供该目录，
# 再从带MyCars.db和libuser32.so的客户端副本启动ECarClient.exe；客户端结束时停止服务器。
set -e
cd "$(dirname "$0")/.."
dotnet build ECarClient.slnx
run=/tmp/ecarclient
out=001_BootClient/src/ECarClient/bin/Debug/net48
rm -rf "$run" && mkdir -p "$run/publish" "$run/client"
cp -p $out/* stubs/ECarClientMain/bin/Debug/net48/ECarClientMain.dll "$run/publish/"
cp -p $out/* "$run/client/"
gcc -shared -fPIC -o "$run/client/libuser32.so" stubs/user32/user32.c
mono stubs/FileServer/bin/Debug/net48/FileServer.exe "$run/publish" 30003 &
trap "kill $!" EXIT
until (exec 3<>/dev/tcp/127.0.0.1/30003) 2>/dev/null; do sleep 0.2; done
cd "$run/client"
if [ -z "$DISPLAY" ]; then x=(xvfb-run -a); fi
MONO_IOMAP=all "${x[@]}" mono ECarClient.exe
