#!/usr/bin/env bash
# 以root在Debian上安装并启动测试与示例所需:Mono、Redis(127.0.0.1:6379)、PostgreSQL(角色与库newmem,载入src/DAL/schema.sql)。可重复运行。
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-devel redis-server postgresql >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel redis-server postgresql
fi
redis-cli -h 127.0.0.1 -p 6379 ping >/dev/null 2>&1 || redis-server --bind 127.0.0.1 --port 6379 --daemonize yes
service postgresql start
until pg_isready -q -h 127.0.0.1; do sleep 1; done
runuser -u postgres -- psql -q -c "DO \$\$BEGIN CREATE ROLE newmem LOGIN PASSWORD 'newmem'; EXCEPTION WHEN duplicate_object THEN NULL; END\$\$"
runuser -u postgres -- psql -tA -c "SELECT 1 FROM pg_database WHERE datname = 'newmem'" | grep -q 1 || runuser -u postgres -- createdb -O newmem newmem
PGPASSWORD=newmem PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U newmem -d newmem -f src/DAL/schema.sql
until redis-cli -h 127.0.0.1 -p 6379 ping >/dev/null 2>&1; do sleep 1; done
